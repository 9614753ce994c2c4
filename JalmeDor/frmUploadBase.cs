/*
 * Runs a file import as a modal progress dialog. StartUpload has a subclass supply the uploader
 * through InitUploader, configures it, queues UploadFile on the thread pool and then blocks in
 * ShowDialog. The worker attaches the form's handlers to the uploader's events and runs it
 * synchronously. Each handler calls itself again on the UI thread through Invoke, so controls are
 * only touched there. Rejected rows are read back from the same _uploader to fill the grid or a
 * CSV file. The cancel button's caption also acts as the state that decides whether a click
 * cancels or closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MTOM_Library;
using System.ComponentModel;
using System.Threading;
using System.Web.UI;
using System.IO;
using System.Text;

namespace JalmeDor
{
    /// <summary>
    /// Event argument that holds a single file name, readable and writable through filename.
    /// </summary>
    public class ClientEventFileArgs : EventArgs
    {
        string Ffilename;

        public ClientEventFileArgs(string v)
        {
            this.Ffilename = v;
        }

        public string filename
        {
            get
            {
                return Ffilename;
            }

            set
            {
                Ffilename = value;
            }
        }
    }
    /// <summary>
    /// Base dialog for imports. Subclasses override InitUploader to choose the uploader, and may
    /// override OnCheckRow and the other virtual handlers to add their own row rules or reactions.
    /// </summary>
    public class frmUploadBase : System.Windows.Forms.Form
    {
        #region 设计器代码
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel promptpnl;
        private System.Windows.Forms.Button OutBtn;
        private System.Windows.Forms.Button lookbtn;
        private System.Windows.Forms.Button pausebtn;
        private System.Windows.Forms.Button Openfile;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label promptlbl;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.Label lblImportCount;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The designer's component container is released only when disposing is true; the
            // finalizer path passes false and leaves it alone.
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUploadBase));
            this.label1 = new System.Windows.Forms.Label();
            this.promptpnl = new System.Windows.Forms.Panel();
            this.lblImportCount = new System.Windows.Forms.Label();
            this.OutBtn = new System.Windows.Forms.Button();
            this.lookbtn = new System.Windows.Forms.Button();
            this.pausebtn = new System.Windows.Forms.Button();
            this.Openfile = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.promptlbl = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.promptpnl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(26, 75);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 12);
            this.label1.TabIndex = 11;
            // 
            // promptpnl
            // 
            this.promptpnl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.promptpnl.Controls.Add(this.lblImportCount);
            this.promptpnl.Controls.Add(this.label1);
            this.promptpnl.Controls.Add(this.OutBtn);
            this.promptpnl.Controls.Add(this.lookbtn);
            this.promptpnl.Controls.Add(this.pausebtn);
            this.promptpnl.Controls.Add(this.Openfile);
            this.promptpnl.Controls.Add(this.progressBar1);
            this.promptpnl.Controls.Add(this.promptlbl);
            this.promptpnl.Location = new System.Drawing.Point(0, 0);
            this.promptpnl.Name = "promptpnl";
            this.promptpnl.Size = new System.Drawing.Size(549, 98);
            this.promptpnl.TabIndex = 10;
            // 
            // lblImportCount
            // 
            this.lblImportCount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblImportCount.Location = new System.Drawing.Point(17, 69);
            this.lblImportCount.Name = "lblImportCount";
            this.lblImportCount.Size = new System.Drawing.Size(347, 18);
            this.lblImportCount.TabIndex = 12;
            // 
            // OutBtn
            // 
            this.OutBtn.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.OutBtn.Enabled = false;
            this.OutBtn.Location = new System.Drawing.Point(461, 64);
            this.OutBtn.Name = "OutBtn";
            this.OutBtn.Size = new System.Drawing.Size(85, 23);
            this.OutBtn.TabIndex = 10;
            this.OutBtn.Text = "导出异常库存";
            this.OutBtn.UseVisualStyleBackColor = true;
            this.OutBtn.Click += new System.EventHandler(this.OutBtn_Click);
            // 
            // lookbtn
            // 
            this.lookbtn.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lookbtn.Enabled = false;
            this.lookbtn.Location = new System.Drawing.Point(370, 64);
            this.lookbtn.Name = "lookbtn";
            this.lookbtn.Size = new System.Drawing.Size(85, 23);
            this.lookbtn.TabIndex = 9;
            this.lookbtn.Text = "查看异常库存";
            this.lookbtn.UseVisualStyleBackColor = true;
            this.lookbtn.Click += new System.EventHandler(this.lookbtn_Click);
            // 
            // pausebtn
            // 
            this.pausebtn.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.pausebtn.Enabled = false;
            this.pausebtn.Location = new System.Drawing.Point(461, 33);
            this.pausebtn.Name = "pausebtn";
            this.pausebtn.Size = new System.Drawing.Size(85, 23);
            this.pausebtn.TabIndex = 8;
            this.pausebtn.Text = "取消";
            this.pausebtn.UseVisualStyleBackColor = true;
            this.pausebtn.Click += new System.EventHandler(this.pausebtn_Click);
            // 
            // Openfile
            // 
            this.Openfile.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.Openfile.Location = new System.Drawing.Point(461, 5);
            this.Openfile.Name = "Openfile";
            this.Openfile.Size = new System.Drawing.Size(85, 23);
            this.Openfile.TabIndex = 7;
            this.Openfile.Text = "Open";
            this.Openfile.UseVisualStyleBackColor = true;
            this.Openfile.Visible = false;
            this.Openfile.Click += new System.EventHandler(this.Openfile_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.progressBar1.Location = new System.Drawing.Point(19, 35);
            this.progressBar1.MarqueeAnimationSpeed = 5;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(436, 23);
            this.progressBar1.Step = 1;
            this.progressBar1.TabIndex = 6;
            this.progressBar1.Value = 5;
            // 
            // promptlbl
            // 
            this.promptlbl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.promptlbl.Location = new System.Drawing.Point(19, 12);
            this.promptlbl.Name = "promptlbl";
            this.promptlbl.Size = new System.Drawing.Size(436, 20);
            this.promptlbl.TabIndex = 0;
            this.promptlbl.Text = "正在初始化...";
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3});
            this.dataGridView1.Location = new System.Drawing.Point(3, 104);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersWidth = 25;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.Size = new System.Drawing.Size(546, 0);
            this.dataGridView1.TabIndex = 11;
            // 
            // Column1
            // 
            this.Column1.HeaderText = "Column1";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Width = 72;
            // 
            // Column2
            // 
            this.Column2.HeaderText = "Column2";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.Width = 72;
            // 
            // Column3
            // 
            this.Column3.HeaderText = "Column3";
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.Width = 72;
            // 
            // frmUploadBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(553, 104);
            this.Controls.Add(this.promptpnl);
            this.Controls.Add(this.dataGridView1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmUploadBase";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FileUploader";
            this.promptpnl.ResumeLayout(false);
            this.promptpnl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Set by StartUpload through InitUploader or replaced by Openfile_Click. The completion,
        /// grid, cancel-button and export code all read it, so it must be set before any of them
        /// run.
        /// </summary>
        private FileUploader _uploader = null;
        /// <summary>
        /// Default CSV path in the application folder, used by SaveErrorRecord when it is given an
        /// empty name. Any non-empty name replaces it for later saves.
        /// </summary>
        private string savefilename = Path.Combine(Application.StartupPath, "error.csv");

        /// <summary>
        /// Only builds the designer controls; the uploader is set up later, in StartUpload.
        /// </summary>
        public frmUploadBase()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
        }

        /// <summary>
        /// 启动一个线程处理文件上传
        /// </summary>
        /// <param name="uploader">实例</param>
        /// <param name="Filepath">上传的文件路径</param>
        public void DoUploadFile(FileUploader uploader, string Filepath)
        {
            //定义一个线程的参数,调函数中用
            Triplet trip = new Triplet(Filepath, uploader, null);

            //开启一个新的线程来处理上传问题不占用UI
            ThreadPool.QueueUserWorkItem(UploadFile, trip);

        }

        /// <summary>
        /// 处理上传文件的具体类
        /// </summary>
        /// <param name="state"></param>
        private void UploadFile(Object state)
        {
            //获取初使参数
            string LocalFilePath = (state as Triplet).First.ToString();
            // The state is the Triplet built in DoUploadFile, with the file path in First and the
            // uploader in Second, so both casts rely on that layout.
            FileUploader uploader = (FileUploader)(state as Triplet).Second;

            //init
            uploader.LocalFilePath = LocalFilePath;
            // Every run gets a fresh Guid, so a second upload with the same uploader object gets a
            // new identifier.
            uploader.Guid = Guid.NewGuid().ToString();
            uploader.AutoSetChunkSize = true;
            uploader.IncludeHashVerification = false;
            //bind event
            uploader.OnUploadProgressChanged += new FileUploader.OnUploadProgressChangedEventHandler(
                OnUploadProgressChanged);
            // Handlers are attached on the worker thread just before the run. Each one checks
            // InvokeRequired, so events raised from this thread still update controls on the UI
            // thread.
            uploader.OnBeginUploadFile += new FileUploader.OnBeginUploadFileEventHandler(
                OnBeginUploadFile);
            uploader.OnCheckRow += new FileUploader.OnCheckRowEventHandler(OnCheckRow);
            uploader.OnError += new FileUploader.OnErrorEventHandler(OnError);
            uploader.OnCancel += new FileUploader.OnCancelEventHandler(OnCancel);
            uploader.OnCompleted += new FileUploader.OnCompletedEventHandler(OnCompleted);
            //start upload Excel data to server
            uploader.RunWorkerSync(new DoWorkEventArgs(0));

        }

        /// <summary>
        /// 初始上传函数指针
        /// </summary>
        /// <param name="uploader">实例文件</param>
        /// <param name="paramlist">所要上传的参数</param>
        public virtual void InitUploader(ref FileUploader uploader, params object[] paramlist)
        {
        }
        /// <summary>
        /// 开始函数
        /// </summary>
        /// <param name="uploaderserver">上传的服务器</param>
        /// <param name="filepath">要上传的文件</param>
        /// <param name="includefield">包含字段</param>
        /// <param name="rndstr">加密字符串</param>
        /// <param name="paramlist">相加的数量</param>
        public void StartUpload(string uploaderserver, string filepath, string includefield, string rndstr, params object[] paramlist)
        {

            //初始变量
            InitUploader(ref _uploader, paramlist);
            // The base InitUploader does nothing, so the reference can stay null. In that case no
            // upload starts, but the dialog is still shown.
            if (_uploader != null)
            {
                _uploader.UploaderServer = uploaderserver;
                pausebtn.Enabled = true;
                _uploader.RndStr = rndstr;
                try
                {
                    // Any exception from this setter is shown to the user. Answering No returns
                    // before ShowDialog; Yes goes on with the upload.
                    _uploader.IncludeCols = includefield;
                }
                catch (Exception e)//有错误
                {
                    if (MessageBox.Show("出现错误：" + e.Message + "\n是否继续？", "出现错误", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        return;
                }
                // The worker reports back through Invoke, so this form's handle is made here, on
                // the UI thread, before the worker starts.
                CreateHandle();
                //开始上传文件
                DoUploadFile(_uploader, filepath);
            }
            //用户响应
            ShowDialog();
        }

        #region uploader事件
        //处理上传进度条
        public virtual void OnUploadProgressChanged(object sender, string statustext, int curindex, int count)
        {
            //使用invoke来处理多线程不支持
            if (this.InvokeRequired)
            {
                // The delegate points back at this same virtual method, so Invoke runs it again on
                // the UI thread, where InvokeRequired is false and the else branch does the work.
                // The same pattern is used by the other handlers.
                FileUploader.OnUploadProgressChangedEventHandler fn = new FileUploader.OnUploadProgressChangedEventHandler(OnUploadProgressChanged);
                this.Invoke(fn, sender, statustext, curindex, count);
            }
            else
            {
                promptlbl.Text = statustext;
                // The bar moves only for 0 < curindex < count, so zero counts and the final step
                // are left to OnCompleted. For example, curindex 3 of count 12 gives 300 / 12 = 25
                // percent.
                if (curindex > 0 && count > 0 && curindex < count)
                {
                    progressBar1.Value = (curindex * 100) / count;
                    // The bar is hidden while the status text contains "waiting" in any letter
                    // case.
                    progressBar1.Visible = statustext.ToLower().IndexOf("waiting") < 0;
                    progressBar1.Refresh();
                }
            }

        }
        //出现异常处理
        public virtual void OnError(object sender, FileUploader.UploadStep step, string errmsg)
        {
            //使用invoke来处理多线程不支持
            if (this.InvokeRequired)
            {
                //处理claid转换方法上的代理
                FileUploader.OnErrorEventHandler fn = new FileUploader.OnErrorEventHandler(OnError);
                // Invoke waits for the message box, so the worker stays held until the user
                // dismisses the error.
                this.Invoke(fn, sender, step, errmsg);
            }
            else
            {
                promptlbl.Text = errmsg;
                MessageBox.Show(errmsg, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        // 每一行的处理，以便业务对象处理每一行的合规性，本类以筛选规则一致的记录，业务类增加业务限制规则和筛选规则
        public virtual void OnCheckRow(object sender, string[] rows, ref string[] rightrow, ref bool bright, ref string errmsg, ref bool bcontinue)
        {
        }
        //开始上传
        public virtual void OnBeginUploadFile(object sender, ref string remoteFileName, ref bool bcontinue)
        {
            //使用invoke来处理多线程不支持
            if (this.InvokeRequired)
            {
                // ref parameters cannot pass through Invoke directly, so the values travel in this
                // array instead. The invoked call writes its ref results back into the array
                // slots, which are copied out below.
                object[] uparam = new object[] { sender, remoteFileName, bcontinue };
                //处理claid转换方法上的代理
                FileUploader.OnBeginUploadFileEventHandler fn = new FileUploader.OnBeginUploadFileEventHandler(OnBeginUploadFile);
                this.Invoke(fn, uparam);
                remoteFileName = (string)uparam[1];
                bcontinue = (bool)uparam[2];
            }
            else
            {
                FileUploader uploader = (FileUploader)sender;
                // With no accepted rows the upload is stopped outright. With some rejected rows
                // the user decides, and with none, bcontinue keeps the value the uploader passed
                // in.
                if (uploader.RightCount == 0)
                {
                    MessageBox.Show("不包含正确的数据");
                    bcontinue = false;
                    return;
                }
                if (uploader.ErrorCount > 0)
                {
                    bcontinue = (MessageBox.Show(this, "发现" + uploader.ErrorCount + "条异常记录，是否继续上传？",
                        "发现异常记录",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question) == DialogResult.Yes);
                }
            }
        }

        /// <summary>
        /// 业务类可继承本类来实现本窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="step"></param>
        /// <param name="errs"></param>
        public virtual void OnCancel(object sender, FileUploader.UploadStep step, int errs)
        {
            //使用invoke来处理多线程不支持
            if (this.InvokeRequired)
            {
                FileUploader.OnCancelEventHandler fn = new FileUploader.OnCancelEventHandler(OnCancel);
                this.Invoke(fn, sender, step, errs);
            }
            else
            {
                // No notice box appears once the caption already reads 关闭, so a later cancel after
                // completion or an earlier cancel stays silent.
                if (pausebtn.Text != "关闭")
                    MessageBox.Show(this, "操作已取消！", "取消", MessageBoxButtons.OK, MessageBoxIcon.Information);
                promptlbl.Text = "操作已取消！";
                // From here on the same button closes the form instead of cancelling; see
                // pausebtn_Click.
                pausebtn.Text = "关闭";
                pausebtn.Enabled = true;
                if (errs > 0)
                {
                    //出现错误，展示错误记录
                    ShowErrorRecord();
                }
            }

        }

        /// <summary>
        /// 业务类可继承本类来实现本窗体，并且实现业务逻辑处理导入数据上的相关事件处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="inrows"></param>
        /// <param name="errrows"></param>
        public virtual void OnCompleted(object sender, int inrows, int errrows)
        {
            //使用invoke来处理多线程不支持
            if (this.InvokeRequired)
            {
                // Invoke blocks the worker until the result boxes are dismissed.
                FileUploader.OnCompletedEventHandler fn = new FileUploader.OnCompletedEventHandler(OnCompleted);
                this.Invoke(fn, sender, inrows, errrows);
            }
            else
            {
                promptlbl.Text = "操作已完成！";
                progressBar1.Value = 100;
                pausebtn.Text = "关闭";
                pausebtn.Enabled = true;
                // For example, inrows 40, errrows 0 and 3 rejected rows in the uploader give
                // "成功导入：40条 异常记录：3条 ". The user then sees a warning box and the grid, and the form
                // stays open.
                lblImportCount.Text = ""; // 导入统计信息
                if (inrows > 0)//成功写入的记录
                    lblImportCount.Text += "成功导入：" + inrows + "条 ";
                // errrows is reported when it is positive; otherwise the uploader's own count of
                // rejected rows is used.
                if (errrows > 0)
                    lblImportCount.Text += "异常记录：" + errrows + "条 ";
                else
                    if (_uploader.ErrorCount > 0)
                        lblImportCount.Text += "异常记录：" + _uploader.ErrorCount + "条 ";
                // _uploader is read here rather than sender. In both StartUpload and
                // Openfile_Click, the running uploader is the one stored in _uploader.
                if (errrows > 0 || _uploader.ErrorCount > 0)
                {
                    if (inrows > 0)
                        MessageBox.Show("导入完成！但存在异常记录！");  
  
                    //出现错误，展示错误记录
                    ShowErrorRecord();
                }
                else
                {
                    if (inrows>0)
                        MessageBox.Show("导入完成！");
                    // With no rejected rows the form closes on completion; otherwise it stays open
                    // so the grid can be looked at and exported.
                    this.Close();
                }
            }
        }
        #endregion

        #region 展示错误记录
        /// <summary>
        /// Grows the window to a height of 425 so the grid, which is anchored on all sides and
        /// designed with zero height, becomes visible. It then rebuilds the columns and rows from
        /// the uploader's rejected items, so calling it again from lookbtn redraws the grid.
        /// </summary>
        private void ShowErrorRecord()
        {
            //scale page
            this.Height = 425;
            CenterToScreen();
            //clear column first
            dataGridView1.Columns.Clear();
            //append error info
            string cols = "错误信息," + _uploader.IncludeCols;
            //add column
            string[] sCols = cols.Split(new char[] { ',' });
            // The column count follows the header list. For example, IncludeCols "a,b,c" gives
            // four columns, col0 to col3, with the first holding the error message; each
            // GetErrorItem array is placed in that same order.
            for (int i = 0; i < sCols.Length; i++)
            {
                //add column
                DataGridViewTextBoxColumn dataGridViewTxtColumn = new DataGridViewTextBoxColumn();
                dataGridViewTxtColumn.HeaderText = sCols[i];
                dataGridViewTxtColumn.Name = "col" + i;
                dataGridViewTxtColumn.Resizable = DataGridViewTriState.True;
                dataGridView1.Columns.Add(dataGridViewTxtColumn);
            }
            for (int r = 0; r < _uploader.ErrorCount; r++)
            {
                string[] sRows = _uploader.GetErrorItem(r);
                // The string array is passed as the row's cell values, one element per column in
                // order.
                dataGridView1.Rows.Add(sRows);
            }
            // Viewing and export become available only once rejected rows have been shown.
            lookbtn.Enabled = true;
            OutBtn.Enabled = true;
        }

        private void Openfile_Click(object sender, EventArgs e)
        {//测试打开
            // The Open button is hidden in the designer, so this path runs only if it is made
            // visible. It copies RndStr and IncludeCols to a new uploader and starts another
            // upload without calling InitUploader or setting UploaderServer.
            OpenFileDialog openfileDlg = new OpenFileDialog();
            if (openfileDlg.ShowDialog() == DialogResult.OK)
            {
                FileUploader uploader = new SalesOrderFileUpload();
                uploader.RndStr = _uploader.RndStr;
                uploader.IncludeCols = _uploader.IncludeCols;
                _uploader = uploader;
                DoUploadFile(_uploader, openfileDlg.FileName);
            }
        }

        //关闭
        private void pausebtn_Click(object sender, EventArgs e)
        {
            if (pausebtn.Text == "取消")
            {// 取消上传
                // The uploader is paused while the question is open and resumed in both outcomes.
                // Cancellation is requested only on OK, and OnCancel later switches the caption to
                // 关闭.
                _uploader.Pause();
                if (MessageBox.Show("您确定要取消当前的操作吗？", "提示：", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                {
                    _uploader.Resume();
                    return;
                }
                _uploader.Resume();
                _uploader.CancelAsync();
            }
            // Once OnCancel or OnCompleted has set this caption, the button closes the form.
            if (pausebtn.Text == "关闭")
            {
                this.Close();
            }
        }
        //展示
        private void lookbtn_Click(object sender, EventArgs e)
        {
            this.ShowErrorRecord();
        }
        //导出
        private void OutBtn_Click(object sender, EventArgs e)
        {//测试导出
            SaveFileDialog saveFileDlg = new SaveFileDialog();
            saveFileDlg.Filter = "CSV|*.CSV";
            saveFileDlg.DefaultExt = ".CSV";
            // If the save dialog is dismissed, nothing is written.
            if (saveFileDlg.ShowDialog() == DialogResult.OK)
            {
                this.SaveErrorRecord(saveFileDlg.FileName);
            }
            saveFileDlg.Dispose();
        }
        public void SaveErrorRecord(string fname)
        {
            // When there are no rejected rows, no file is created or changed.
            if (_uploader.ErrorCount > 0)
            {
                if (fname != "") savefilename = fname;
                // FileMode.Create replaces any existing file at that path.
                FileStream fs = new FileStream(savefilename, FileMode.Create, FileAccess.ReadWrite);
                // Encoding.Default is the system's ANSI code page, not UTF-8.
                StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.Default);
                // The header line is written unquoted, with the 错误信息 column first, as in the grid.
                string cols = "错误信息," + _uploader.IncludeCols;
                sw.WriteLine(cols);
                string rows = "";
                for (int r = 0; r < _uploader.ErrorCount; r++)
                {
                    rows = "";
                    string[] sRows = _uploader.GetErrorItem(r);
                    // Fields are quoted and joined with commas, so a value that holds a comma stays
                    // in its column.
                    for (int c = 0; c < sRows.Length; c++)
                    {
                        // Each field is wrapped in double quotes after CsvValue, and a comma is
                        // placed between fields but not after the last. For example, two fields x
                        // and y give "x","y".
                        rows += "\"" + FileUploader.ImportHelper.CsvValue(sRows[c]) + "\"";
                        if (c < sRows.Length - 1) rows += ",";
                    }
                    sw.WriteLine(rows);
                    rows = "";
                }
                sw.Close();
                fs.Close();
                sw.Dispose();
                fs.Dispose();
            }
        }
        #endregion
    }
}
