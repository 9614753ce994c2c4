/*
 * Loads a stock spreadsheet (CSV, XLS or XLSX), checks each data row, uploads the good rows and
 * lists the bad ones in a grid that can be saved as CSV. StartLoad shows the form modally, and its
 * Shown handler reads the file into recordlist. Check then runs on a pool thread and splits the
 * rows into rightlist and errorlist; each list starts with a title row. Back on the UI thread,
 * chkover picks a route: when the uploader service reports ready, the good rows go into a
 * temporary CSV that is zipped and sent by file transfer; otherwise they go out in batches of ten
 * through OnUpload, and the owner calls uploadok after each batch. Both routes end in DoUpLoadOK,
 * while currentindex and iswork track the position and whether work is running.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Web.UI;
using Bradavio.StockManager.Protocol.CmdParameters.V1;
using System.IO;
using System.Media;
using Bradavio.StockManager.Client;
using System.Reflection;
using System.ComponentModel;
using MTOM_Library;

namespace JalmeDor
{
    public class frmStockUpload : Form
    {
        /// <summary>
        /// The owner subscribes to these events: OnUpload carries each batch in the standard route,
        /// OnOver reports completion, OnPause a confirmed cancel, and OnError a failed transfer or
        /// a file with no good rows. All four are cleared when the form closes.
        /// </summary>
        public event UploadStockEventHandler OnPause;
        public event UploadStockEventHandler OnUpload;
        public event UploadStockEventHandler OnOver;
        public event UploadStockEventHandler OnError;

        /// <summary>
        /// The count includes the title row, so after a check that found two bad rows this returns
        /// "3".
        /// </summary>
        public String errorcount
        {
            get { return errorlist.Count.ToString(); }
        }

        #region 变量
        /// <summary>
        /// Every row read from the file as a string array, title row first; a blank CSV line is
        /// stored as null.
        /// </summary>
        ArrayList recordlist = new ArrayList();  //记录所有读出来的数据
        /// <summary>
        /// Index 0 is the title row (a string array); every later entry is a Ttemprecord that
        /// passed Check, so data rows start at index 1.
        /// </summary>
        ArrayList rightlist = new ArrayList();   //记录检测好的数据
        /// <summary>
        /// Index 0 is the title row with a reason column put in front; each later entry is a
        /// 13-cell string array holding the reason, then the fields in Check's fixed order.
        /// </summary>
        ArrayList errorlist = new ArrayList();   //记录错误的数据

        private String filename = "";                                         //csv文件路径
        /// <summary>
        /// Replaced by StartLoad, and by saveerrorrecord when it is given a non-empty name.
        /// </summary>
        private string savefilename = Path.Combine(Application.StartupPath, "error.csv");  //异常数据保存路径
        /// <summary>
        /// Written into each uploaded row by both routes; StartLoad also derives StockType from it.
        /// </summary>
        String Companycode = "";                                              //公司

        /// <summary>
        /// Set from the start of StartUpload until the upload finishes, fails or is cancelled.
        /// FormClosing asks for confirmation while it is set, and chkover packages rows only while
        /// it is still set, so a failed Check stops the upload.
        /// </summary>
        bool iswork = false;
        /// <summary>
        /// Next data row to send in the standard route; it starts at 1 because row 0 of rightlist
        /// is the title.
        /// </summary>
        int currentindex = 1;
        /// <summary>
        /// Column flags, copied from the Ticrecord in StartUpload. In Check each set flag takes the
        /// next file column, so together they decide how the file's columns map to fields.
        /// </summary>
        bool icModel        = true; //型号
        bool icProductor    = false;//厂商
        bool icPackage      = false;//Brand
        bool icYear         = false;//年份
        bool icCount        = false;//数量
        bool icInprice      = false;//成本
        bool icOutprice     = false;//价格
        bool icDiscript     = false;//描述
        bool icCase         = false;//包装盒
        bool icLocation     = false;//库存位置
        bool icMark         = false;//标识
        bool Icmemo = false;          //产品备忘

        #endregion

        /// <summary>
        /// Column settings kept by StartLoad until the Shown handler passes them to StartUpload.
        /// </summary>
        private Ticrecord ticrecord;
        public frmStockUpload()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 使用MTOM上传库存文件
        /// </summary>
        /// <param name="Filepath">文件路径</param>
        public void UploadICStock(string Filepath)
        {
            // A fresh GUID for each transfer; it is stored on the uploader, and pause_Click reads
            // it to tell whether a transfer is running.
            string ThreadGuid = Guid.NewGuid().ToString();
            // The transfer runs on a thread-pool thread, so its progress and completion handlers
            // arrive off the UI thread and marshal back themselves.
            ThreadPool.QueueUserWorkItem(new WaitCallback(UploadFile), new Triplet(ThreadGuid, Filepath,ftu));
        }
        /// <summary>
        /// Runs on the pool thread. It reads the GUID, path and uploader back out of the Triplet,
        /// sets the uploader's options (chunk size chosen automatically, no hash check), hooks the
        /// progress and completion handlers and then starts the transfer.
        /// </summary>
        private void UploadFile(object triplet)
        {
            string ThreadGuid = (triplet as Triplet).First.ToString();
            string FilePath   = (triplet as Triplet).Second.ToString();
            FileTransferUpload ft = (FileTransferUpload)(triplet as Triplet).Third;
            ft.Guid = ThreadGuid;
            ft.AutoSetChunkSize = true;
            ft.LocalFilePath = FilePath;
            ft.IncludeHashVerification = false;
            ft.ProgressChanged +=new ProgressChangedEventHandler(ft_ProgressChanged);
            ft.RunWorkerCompleted += new RunWorkerCompletedEventHandler(ft_RunWorkerCompleted);
            ft.RunWorkerSync(new DoWorkEventArgs(0));
        }
        private delegate void ProgressChangedDelegate(Object sender, ProgressChangedEventArgs e);
        /// <summary>
        /// SetStatusText also calls this directly, with a null sender. Off the UI thread it
        /// re-invokes itself through Invoke, which blocks the caller until the UI thread has run
        /// it.
        /// </summary>
        void ft_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
                if (this.InvokeRequired)
                {
                    ProgressChangedDelegate method = new ProgressChangedDelegate(ft_ProgressChanged);
                    this.Invoke(method, new object[] { sender, e });
                }
                else
                {                    
                    // Only values strictly between 0 and the maximum (100 by default) update the
                    // display, so 0 and 100 leave the label and bar unchanged; DoUpLoadOK fills
                    // the bar at the end.
                    if (e.ProgressPercentage > 0 && e.ProgressPercentage < progressBar1.Maximum)
                        {
                            promptlbl.Text = e.UserState.ToString() +" - "+ Convert.ToString(e.ProgressPercentage) +"%";
                            progressBar1.Value = e.ProgressPercentage;
                            // The bar is hidden while the status text contains "waiting" in any
                            // letter case, and shown again for any other text.
                            progressBar1.Visible = e.UserState.ToString().ToLower().IndexOf("waiting") < 0;
                            this.Refresh();
                        }
                }
            
        }

        void ft_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Completion comes on the transfer's pool thread, so it is re-posted to the UI thread
            // before any control is touched.
            if (this.InvokeRequired)
            {
                this.Invoke(new RunWorkerCompletedEventHandler(ft_RunWorkerCompleted), new object[] { sender, e });
                return;
            }
            Ding(); //播放提示声音
                // Clearing the GUID tells pause_Click that no transfer is left to cancel.
                ftu.Guid = "";
                // There are three outcomes. A cancel closes the form after a message; an error
                // goes to OnError, or to a message box when nobody subscribed; success goes to
                // DoUpLoadOK, as the last batch of the standard route does.
                if (e.Cancelled)
                {
                    MessageBox.Show("库存导入已取消！");
                    this.Close();
                }
                else if (e.Error != null)
                {
                    if (OnError != null)
                        OnError(this, new UploadStockEventArgs("导入库存出错！\n请与管理员联系！",
                                                                new UploadStockParameter(1, 1, 1)));
                    else
                    {
                        MessageBox.Show("导入库存出错！\n请与管理员联系！",
                        "出现错误", MessageBoxButtons.OK, MessageBoxIcon.Error); 
                    }
                    // iswork is cleared before Close so FormClosing does not ask for confirmation.
                    iswork=false;
                    this.Close();
                    return;
                }
                else
                {
                    DoUpLoadOK(sender, null);
                    return;
                }
        }
        private void Ding()
        { //下载完成时的“叮咚” 声
            try
            {
                SoundPlayer wavTone = new SoundPlayer();
                // Plays an embedded resource; if it is missing or cannot play, the empty catch
                // lets the completion flow go on. Play returns at once and the sound plays in the
                // background.
                wavTone.Stream = GetType().Assembly.GetManifestResourceStream("complete.wav");
                wavTone.Play();
            }
            catch
            {
            }
        }

        //上传完成
        public void DoUpLoadOK(object sender, UploadStockEventArgs e)
        {
            #region  //
            // Called when the last standard batch is acknowledged and when the file transfer
            // succeeds; e is not read, so the transfer path passes null.
            promptlbl.Text = "上传完成...";
            // OnOver receives a parameter whose start and end are both the current row.
            UploadStockParameter uploadstockparameter = new UploadStockParameter();
            uploadstockparameter.EndIndex = currentindex;
            uploadstockparameter.StartIndex = currentindex;
            progressBar1.Value = progressBar1.Maximum;
            UploadStockEventArgs args = new UploadStockEventArgs("上传完成", uploadstockparameter);
            if (OnOver != null)
                OnOver(this, args);
            iswork = false;
            pausebtn.Visible = true;
            pausebtn.Text = "关闭";
            // Both counts subtract the title row; null entries for blank CSV lines still count as
            // rows in the total.
            label1.Text = "总库存条数:" + (recordlist.Count - 1).ToString() + "  异常库存条数:" + (errorlist.Count - 1).ToString();

            promptpnl.Height = 90;
            this.Height = 120;

            // The view and export buttons appear only when errorlist holds more than its title
            // row.
            lookbtn.Visible = errorlist.Count > 1 ? true : false;
            OutBtn.Visible = errorlist.Count > 1 ? true : false;

            // Grid columns come from the error title row, so there are 13 of them, named col0 to
            // col12.
            if (errorlist.Count > 1)
            {
                dataGridView1.Columns.Clear();
                string[] title = (string[])errorlist[0];
                for (int i = 0; i < title.Length; i++)
                {
                    DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
                    col.HeaderText = title[i];
                    col.Name = "col" + i;
                    dataGridView1.Columns.Add(col);
                }
                for (int i = 1; i < errorlist.Count; i++)
                {
                    string[] dr = (string[])errorlist[i];
                    dataGridView1.Rows.Add(dr);
                }
            }
            // Without bad rows the dialog closes; with bad rows it stays open, and lookbtn_Click
            // enlarges it to show the grid.
            if (errorlist.Count <= 1)
            {
                Close();
                MessageBox.Show("导入完成！");
            }
            else
            {
                MessageBox.Show("导入完成！但存在异常！");
                lookbtn_Click(this, null);
            }
            #endregion
        }

        //上传成功文件数据后，传送下一组数据
        public void uploadok(object sender, UploadStockEventArgs e)
        {
            #region //
            // The owner reports the last row of the batch the server took, and the next batch
            // starts after it.
            currentindex = e.Stocks.EndIndex + 1;

            // Progress maps the rows sent onto the range 20 to 100. With currentindex 11 and
            // rightlist.Count 26, integer division gives 11*80/26 = 33, plus 20, so 53%. The label
            // uses the value from before the clamp below.
            promptlbl.Text = Convert.ToString(currentindex * 80 / rightlist.Count + 20) + "%";
            // The clamp keeps the bar value at or below 100 when the reported end runs past the
            // list.
            if (currentindex > rightlist.Count) currentindex = rightlist.Count;
            progressBar1.Value = currentindex * 80 / rightlist.Count + 20;
            progressBar1.Visible = true;

            // currentindex is the next row to send and rightlist.Count includes the header, so
            // reaching Count means every data row has been sent.
            if (currentindex >= rightlist.Count)
            {
                // Reaching the end of the list finishes the upload, so no empty batch is sent.
                DoUpLoadOK(sender, e);
                return;
            }
            // Sends the next batch; the owner answers by calling this method again.
            Std_makepackage();

            #endregion
        }



        //保存错误数据
        public void saveerrorrecord(string fname)
        {
            #region    //保存错误数据
            // When only the title row is present, nothing is written and no file is created.
            if (errorlist.Count <= 1) { return; }

            if (fname != "") savefilename = fname;

            // FileMode.Create replaces an existing file. Row 0 is the title, so the saved file
            // starts with the headers, followed by each bad row.
            FileStream fs = new FileStream(savefilename, FileMode.Create, FileAccess.ReadWrite);
            // Encoding.Default is the system ANSI code page, so the file opens correctly in local
            // spreadsheet tools. Cells are quoted and joined with commas.
            StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.Default);
            string ct = "";
            for (int i = 0; i < errorlist.Count; i++)
            {
                ct = "";
                string[] row = (string[])errorlist[i];
                for (int j = 0; j < row.Length; j++)
                {
                    // CsvValue prepares each cell before it is wrapped in quotes; the last cell
                    // gets no trailing comma, unlike the temporary upload file.
                    ct += "\"" + FileUploader.ImportHelper.CsvValue(row[j]) + "\"";
                    if (j < row.Length - 1) ct += ",";
                }
                sw.WriteLine(ct);
                ct = "";
            }
            sw.Close();
            fs.Close();
            sw.Dispose();
            fs.Dispose();

            #endregion
        }

        private delegate void StartUploadDlg(Ticrecord e, string fname, string savename, string code);
        private delegate void asynccheck();
        /// <summary>
        /// Only stores the parameters and shows the dialog modally. The work itself starts in the
        /// Shown handler, and this call returns only after the dialog closes, which it then disposes.
        /// </summary>
        public void StartLoad(Ticrecord e, string fname, string savename, string code, string rndstr)
        {
            Companycode = code;
            filename = fname;
            savefilename = savename;
            ticrecord = e;
            ftu.RndStr = rndstr;
            ftu.StockType = code.Trim() == "" ? 1 : 2;
            this.ShowDialog();
            // The form is disposed as soon as the dialog closes, so it cannot be shown again; a
            // later upload needs a new instance.
            this.Dispose();
        }
            
        //开始上传数据
        private void StartUpload(Ticrecord e, string fname, string savename, string code)
        {
            #region //
            // Empties the three lists and restarts at row 1, so nothing from an earlier run
            // remains.
            recordlist.Clear();
            rightlist.Clear();
            errorlist.Clear();
            currentindex = 1;
            label1.Text = "";
            icModel     = e.ICPModel;
            icProductor = e.ICPProductor;
            icPackage   = e.ICPPackage;
            icYear      = e.ICPProductDate;
            icCount     = e.ICPQuantity;
            icInprice   = e.ICPCostPrice;
            icOutprice  = e.ICPPrice;
            icDiscript  = e.ICDescription;
            icCase      = e.ICPackaging;
            icLocation  = e.ICStoreLocation;
            icMark      = e.ICMarking;
            Icmemo = e.ICPmemo;

            filename = fname;
            Companycode = code;
            
            // A blank save name keeps the current error-file path.
            if (savename.Trim() != "") savefilename = savename;

            promptpnl.Visible = true;
            promptpnl.Dock = DockStyle.Fill;

            // iswork is set before loading, so FormClosing asks for confirmation while the file is
            // read.
            iswork = true;
            progressBar1.Visible = true;
            SetStatusText("正在加载文件...");
            // loadfile has already shown a message when it fails; iswork is cleared first so Close
            // does not prompt.
            if (!loadfile())
            {
                iswork = false;
                Close();
                return;
            }

            // With the default maximum of 100, the bar shows 5 after loading and 20 before the
            // check.
            progressBar1.Value = Convert.ToInt32(0.05 * progressBar1.Maximum);
            
            // The first row read becomes the title row of both lists. The error title puts the
            // reason label first and takes at most 12 of the file's titles, so a longer title row
            // is cut and a shorter one leaves the remaining cells null.
            string[] first = (string[])recordlist[0];
            string[] relist = new string[13];
            Array.Copy(first, 0, relist, 1, Math.Min(12, first.Length));
            relist[0] = "失败原因";
            rightlist.Add(first);
            errorlist.Add(relist);

            SetStatusText("正在检测文件...");
            progressBar1.Value = Convert.ToInt32(0.2 * progressBar1.Maximum);
            // Check runs on a pool thread through the delegate's BeginInvoke, and callbackmethod
            // brings the result back to the UI thread; StartUpload itself returns at once.
            asynccheck ac = new asynccheck(Check);
            IAsyncResult ar = ac.BeginInvoke(new AsyncCallback(callbackmethod), ac);

            #endregion
        }
        /// <summary>
        /// Both routes share this uploader: makepackage asks it whether the service is ready,
        /// UploadFile runs the transfer on it, and its Guid is non-empty while a transfer runs.
        /// </summary>
        ICFileUploader ftu= new ICFileUploader();
        /// <summary>
        /// Chooses the route: the zipped file transfer when the uploader service is ready,
        /// otherwise batches sent through OnUpload.
        /// </summary>
        public void makepackage()
        {
            if (ftu.ServiceIsReadyOK)
            {
                SetStatusText("正在使用上传模块打包数据文件...");
                Ext_makepackage();
            }
            else
            {
                SetStatusText("正在标准模式打包数据...");
                Std_makepackage();
            }
        }
        //标准上传模式
        public void Std_makepackage()
        {
            UploadStockParameter uploadstockparameter = new UploadStockParameter();
            // The indices are positions in rightlist, where row 0 is the title.
            uploadstockparameter.StartIndex = currentindex;
            // Each batch holds at most 10 rows. For example, with currentindex 1 and
            // rightlist.Count 25, TotalCount is 10 and EndIndex is 10, the batch's last row.
            uploadstockparameter.TotalCount = Math.Min(10, rightlist.Count - currentindex);
            uploadstockparameter.EndIndex = uploadstockparameter.TotalCount + currentindex - 1;

            // Copies rows StartIndex to EndIndex. At the end of the list, with currentindex 21 and
            // rightlist.Count 25, TotalCount is 4, so rows 21 to 24 go out and EndIndex is 24.
            int index = currentindex;
            while (index < currentindex + uploadstockparameter.TotalCount)
            {
                StockInfo stockinfo = new StockInfo();
                Ttemprecord temprecord = (Ttemprecord)rightlist[index];
                stockinfo.Description = temprecord.descript;
                stockinfo.Marking = temprecord.Mark;
                stockinfo.Packaging = temprecord.Case;
                // Check has made count and the prices numbers; a price column that is not read
                // stays null and converts to 0 here.
                stockinfo.PCostPrice = Convert.ToDecimal(temprecord.inprice);
                stockinfo.PMemo = temprecord.Memo;
                stockinfo.PModel = temprecord.module;
                stockinfo.PPackage = temprecord.package;
                stockinfo.PPrice = Convert.ToDecimal(temprecord.outprice);
                stockinfo.PProductDate = temprecord.year;
                stockinfo.PProductor = temprecord.productor;
                stockinfo.PQuantity = Convert.ToDecimal(temprecord.count);
                stockinfo.StoreLocation = temprecord.Location;
                stockinfo.CompanyCode = Companycode;

                uploadstockparameter.StockList.Add(stockinfo);
                index++;
            }
            // currentindex now names the last row sent; uploadok moves it past the end index that
            // the owner reports back.
            currentindex = uploadstockparameter.EndIndex;
            // The batch reaches the owner only through OnUpload; the next batch comes from
            // uploadok.
            if (OnUpload != null)
            {
                UploadStockEventArgs args = new UploadStockEventArgs("数据上传中", uploadstockparameter);
                OnUpload(this, args);
            }
            SetStatusText("正在标准模式打包数据...", currentindex, rightlist.Count);
        }
        //扩展上传模式
        private void Ext_makepackage()
        {
            // Writes the good rows to a GB2312 CSV in the temp folder, named after the source
            // file, zips it beside that file and passes the zip to UploadICStock. For example,
            // "stock.xlsx" gives stock.CSV and stock.ZIP in the temp folder.
            FileInfo fi = new FileInfo(filename);            
            String TempCSVFilePath = Path.GetTempPath() +fi.Name.Remove(fi.Name.LastIndexOf(".")) + ".CSV"; 
            // Passing append false overwrites a temp file left by an earlier run.
            StreamWriter sw = new StreamWriter(TempCSVFilePath, false, Encoding.GetEncoding("GB2312"));
            try
            {
               // The loop starts at 1, so the title row is not written.
               for (int i = 1; i < rightlist.Count; i++)
               {
                    Ttemprecord temprecord = (Ttemprecord)rightlist[i];
                    // Each field is wrapped in double quotes, with its own quotes doubled, and
                    // followed by a comma, including the last one. The column order is fixed here
                    // and is independent of the optional-column flags.
                    sw.Write(string.Format("\"{0}\",", FileUploader.ImportHelper.CsvValue(temprecord.module))); //型号
                    sw.Write(string.Format("\"{0}\",", FileUploader.ImportHelper.CsvValue(temprecord.productor)));  //厂商
                    sw.Write(string.Format("\"{0}\",", FileUploader.ImportHelper.CsvValue(temprecord.year)));  //年份
                    sw.Write(string.Format("\"{0}\",", FileUploader.ImportHelper.CsvValue(temprecord.package)));  //Brand
                    sw.Write(string.Format("\"{0}\",", FileUploader.ImportHelper.CsvValue(temprecord.count)));  //数量
                    sw.Write(string.Format("\"{0}\",", FileUploader.ImportHelper.CsvValue(temprecord.inprice)));  //成本
                    sw.Write(string.Format("\"{0}\",", FileUploader.ImportHelper.CsvValue(temprecord.outprice)));  //价格
                    // This cell is always empty, so every row has 14 cells.
                    sw.Write(string.Format("\"{0}\",", ""));  //销售成本价 暂时没有
                    sw.Write(string.Format("\"{0}\",", FileUploader.ImportHelper.CsvValue(temprecord.Case)));  //包装  
                    sw.Write(string.Format("\"{0}\",", FileUploader.ImportHelper.CsvValue(temprecord.descript)));  //产品描述   
                    sw.Write(string.Format("\"{0}\",", FileUploader.ImportHelper.CsvValue(temprecord.Location)));  //库存位置           
                    sw.Write(string.Format("\"{0}\",", FileUploader.ImportHelper.CsvValue(temprecord.Memo)));  //产品备忘   
                    sw.Write(string.Format("\"{0}\",", FileUploader.ImportHelper.CsvValue(temprecord.Mark)));  //标识       
                    // The company code is written as given, without CsvValue.
                    sw.Write(string.Format("\"{0}\",", Companycode));  //公司
                    sw.WriteLine();
                    SetStatusText("正在使用上传模块打包数据文件...", i, rightlist.Count);
                }
            }
            finally  
            {
                // The finally closes and flushes the file before compression, and also when a
                // write throws.
                sw.Close();
            }
            //压缩文件
            String TempZIPFilePath = TempCSVFilePath.Remove(TempCSVFilePath.LastIndexOf(".")) + ".ZIP";
            // Errors from compressing and from queueing the upload are caught without a message;
            // progress and the final result come only through the uploader's handlers.
            try
            {
                SetStatusText("正在压缩文件...");
                ZipLib.CompressFile(TempCSVFilePath, TempZIPFilePath);
            }
            catch
            {
            }
            try
            {
                UploadICStock(TempZIPFilePath);
            }
            catch
            {
            }
        }
        //载入CSV文件内容
        private bool loadfile()
        {
            #region //
            // Returns false after showing a message when the name is blank, the file is missing,
            // the extension (compared in upper case) is not CSV, XLS or XLSX, or reading throws.
            // Rows read before a throw stay in recordlist.
            if (filename.Trim() != "")
            {
                FileInfo fileinfo = new FileInfo(filename);

                if (fileinfo.Exists)
                {
                    #region    //文本文件
                    switch (fileinfo.Extension.ToUpper())
                    {
                        case ".CSV":
                            SetStatusText("读取CSV文件内容...");
                            try
                            {
                                DOExcel.Csv.xiaoraoread xos = new DOExcel.Csv.xiaoraoread(filename);
                                for (int i = 0; i < xos.RowCount; i++)
                                {
                                    // getrow returns null for a blank line; Check skips such rows.
                                    string[] rowdata = xos.getrow(i);
                                    //注意rowdata可能是空值
                                    recordlist.Add(rowdata);
                                    SetStatusText("正在读取CSV文件内容...", i, xos.RowCount);
                                }
                            }
                            catch
                            {
                                MessageBox.Show("读取文件内容出错，请确认文件格式是否正确！");
                                return false;
                            }
                            break;
                        #endregion
                        case ".XLS":    //使用DOExcel导入xls文件
                            SetStatusText("读取Excel文件内容...");
                            DOExcel.Excel.Workbook xwb;
                            DOExcel.Excel.Worksheet xws;
                            try
                            {
                                xwb = new DOExcel.Excel.Workbook(filename);
                                xws = xwb.Sheets[0];
                                // Rows run from the sheet's first to its last used row. A missing
                                // row is skipped rather than stored as null, so the first existing
                                // row becomes the title.
                                for (uint i = xws.Rows.MinRow; i <= xws.Rows.MaxRow; ++i)
                                {
                                    DOExcel.Excel.Row xr = xws.Rows[(ushort)i];
                                    if (xr != null)
                                    {
                                        // Each array is sized to the row's last column plus one
                                        // and indexed by column number, so leading or missing
                                        // cells stay null; Check treats null as empty.
                                        string[] sr = new string[xr.Cells.MaxCol + 1];
                                        for (uint j = xr.Cells.MinCol; j <= xr.Cells.MaxCol; ++j)
                                        {
                                            DOExcel.Excel.Cell xc = xr.Cells[(byte)j];
                                            if (xc != null) sr[j] = xc.FormattedValue();
                                        }
                                        recordlist.Add(sr);
                                    }
                                    SetStatusText("正在读取Excel文件内容...", (int)i, (int)xws.Rows.MaxRow);
                                }
                            }
                            catch 
                            {
                                MessageBox.Show("读取文件内容出错，请确认文件格式是否正确！");
                                return false;
                            }
                            break;
                        case ".XLSX":    //使用DOExcel导入Excel2007文件
                            SetStatusText("读取Excel2007文件内容...");
                            DOExcel.IWorkbook iwb;
                            DOExcel.IWorksheet iws;
                            try
                            {
                                iwb = new DOExcel.Excel2007.Workbook(filename);
                                iws = iwb.Worksheets.GetWorksheetByIndex(0);
                                for (uint i = iws.FirstRow; i <= iws.LastRow; ++i)
                                {
                                    DOExcel.IRow ir = iws.Rows.GetRow(i);
                                    if (ir != null)
                                    {
                                        // Here the width comes from the sheet's last column, so
                                        // every row has the same length.
                                        string[] sr = new string[iws.LastCol + 1];
                                        for (uint j = iws.FirstCol; j <= iws.LastCol; ++j)
                                        {
                                            DOExcel.ICell ic = ir.GetCell(j);
                                            if (ic != null) sr[j] = ic.GetFormattedValue();
                                        }
                                        recordlist.Add(sr);
                                    }
                                    SetStatusText("正在读取Excel2007文件内容...", (int)i, (int)iws.LastRow);
                                }
                            }
                            catch
                            {
                                MessageBox.Show("读取文件内容出错，请确认文件格式是否正确！");
                                return false;
                            }
                            break;
                        default:
                            MessageBox.Show("不支持 " + fileinfo.Extension.ToUpper() + "格式的文件！", "格式错误", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return false;
                    }
                    return true;
                }
                else
                {
                    MessageBox.Show("文件不存在!!!");
                    return false;
                }
            }
            else
            {
                MessageBox.Show("文件不存在!!!");
                return false;
            }
            #endregion
        }

        /// <summary>
        /// Trims the value, then acts by _type. Type 0 swaps ASCII apostrophes and commas for
        /// full-width forms; 1 turns empty into "0"; 2 also swaps percent signs and double quotes
        /// and removes tabs; 3 turns empty into "0.00"; any other type only trims. The result is
        /// cut to at most _len characters, so "  " with type 1 and length 50 becomes "0".
        /// </summary>
        private void Strfilter(ref string value, int _type, int _len)
        {
            #region //
            string s = value.Trim();

            switch (_type)
            {
                case 0:
                    s = s.Trim().Replace("'", "’");
                    s = s.Trim().Replace(",", "，");
                    break;
                case 1:
                    s = s == "" ? "0" : s;
                    break;
                case 2:
                    s = s.Trim().Replace("'", "’");
                    s = s.Trim().Replace(",", "，");
                    s = s.Trim().Replace("%", "％");
                    s = s.Trim().Replace("\"", "“");
                    s = s.Trim().Replace("\t", "");
                    break;
                case 3:
                    s = s == "" ? "0.00" : s;
                    break;
            }
            if (s.Length < _len)
            {
                value = s;
            }
            else
            {
                value = s.Substring(0, _len);
            }
            #endregion
        }

        /// <summary>
        /// Blank input is not a number. Other input counts as a number when Convert.ToDecimal
        /// accepts it under the current culture, so group separators such as "1,200" can pass.
        /// </summary>
        private bool isnum(string value)
        {
            #region    //
            if (value.Trim() == "") return false;
            try
            {
                Convert.ToDecimal(value);
                return true;
            }
            catch
            {
                return false;
            }
            #endregion
        }

        //检测库存信息是否正确
        private void Check()
        {
            #region  //
            // Runs on a pool thread. For each data row it walks 12 fields in a fixed order and
            // takes the next file column for the model and for each field whose flag is set. With
            // only quantity, cost and price set, columns 0 to 3 are model, quantity, cost and
            // price.
            bool right = true;
            String errorStr;
            String cell = "";
            try
            {
                // 从第二行开始检测

                for (int j = 1; j < recordlist.Count; j++)
                {
                    right = true;
                    errorStr = "";
                    Ttemprecord temprecord = new Ttemprecord();

                    string[] row = (string[])recordlist[j];
                    // Blank lines are skipped and go to neither list.
                    if (row == null) continue;
                    int rowindex = 0;
                    for (int i = 0; i < 12; i++)
                    {
                        // A row shorter than the enabled columns yields empty cells, not an error.
                        cell = rowindex >= row.Length ? "" : row[rowindex];
                        if (cell == null) cell = "";
                        switch (i)
                        {
                            case 0:
                                rowindex++;
                                // An empty model fails the row, but the row is still read, so
                                // later checks can append their messages.
                                if (cell == "")
                                {
                                    right = false;
                                    errorStr = "型号不能为空";
                                }
                                temprecord.module = cell;
                                break;
                            case 1:
                                if (!icProductor) break;
                                rowindex++;
                                temprecord.productor = cell;
                                break;
                            case 2:
                                if (!icYear) break;
                                rowindex++;
                                temprecord.year = cell;
                                break;
                            case 3:
                                if (!icPackage) break;
                                rowindex++;
                                temprecord.package = cell;
                                break;
                            case 4:
                                if (!icCount) break;
                                rowindex++;
                                // Strfilter type 1 turns an empty cell into "0", so a blank
                                // quantity passes, while text such as "abc" fails.
                                Strfilter(ref cell, 1, 50);
                                if (!isnum(cell))
                                {
                                    errorStr += "数量必须为数字";
                                    right = false;
                                }
                                temprecord.count = cell;
                                break;
                            case 5:
                                if (!icInprice) break;
                                rowindex++;
                                // Prices are checked as the quantity is, so every row sent holds
                                // numbers in them.
                                Strfilter(ref cell, 1, 50);
                                if (!isnum(cell))
                                {
                                    errorStr += "进价必须为数字";
                                    right = false;
                                }
                                temprecord.inprice = cell;
                                break;
                            case 6:
                                if (!icOutprice) break;
                                rowindex++;
                                Strfilter(ref cell, 1, 50);
                                if (!isnum(cell))
                                {
                                    errorStr += "定价必须为数字";
                                    right = false;
                                }
                                temprecord.outprice = cell;
                                break;
                            case 7:
                                if (!icCase) break;
                                rowindex++;
                                temprecord.Case = cell;
                                break;
                            case 8:
                                if (!icDiscript) break;
                                rowindex++;
                                temprecord.descript = cell;
                                break;
                            case 9:
                                if (!Icmemo) break;
                                rowindex++;
                                temprecord.Memo = cell;
                                break;
                            case 10:
                                if (!icLocation) break;
                                rowindex++;
                                temprecord.Location = cell;
                                break;
                            case 11:
                                if (!icMark) break;
                                rowindex++;
                                temprecord.Mark = cell;
                                break;
                        }
                    }
                    // A failed row is stored with its reason first; a passing row goes to
                    // rightlist for upload.
                    if (!right)
                    {
                        string[] relist = new string[13];
                        relist[0] = errorStr;
                        relist[1] = temprecord.module;
                        relist[2] = temprecord.productor;
                        relist[3] = temprecord.year;
                        relist[4] = temprecord.package;
                        relist[5] = temprecord.count;
                        relist[6] = temprecord.inprice;
                        relist[7] = temprecord.outprice;
                        // The cells follow the order Check reads the fields in, which is the
                        // column order of the title row when every column is in the file.
                        relist[8] = temprecord.Case;
                        relist[9] = temprecord.descript;
                        relist[10] = temprecord.Memo;
                        relist[11] = temprecord.Location;
                        relist[12] = temprecord.Mark;

                        errorlist.Add(relist);
                    }
                    else
                    {
                        rightlist.Add(temprecord);
                    }

                    if (errorlist.Count > 1)
                    {
                        String str = String.Format("正在检测文件... 错误数：{0} ", errorlist.Count - 1);
                        SetStatusText(str, j, recordlist.Count);
                    }
                    else
                        SetStatusText("正在检测文件...", j, recordlist.Count);
                }
            }
            catch
            {
                // Any exception stops the whole check and clears iswork, so chkover takes the
                // no-stock path even if some rows passed.
                MessageBox.Show("文件格式错误，请检查数据列顺序是否一致！");
                iswork = false;
            }
            #endregion
        }


        private delegate void chkhandle();
        private void chkover()
        {
            System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = false;
            #region //
            // Runs on the UI thread after Check. Grid columns are built on both paths; here rows
            // are added only on the no-stock path, and DoUpLoadOK adds them after an upload.
            if (errorlist.Count > 1)
            {
                dataGridView1.Columns.Clear();
                string[] title = (string[])errorlist[0];
                for (int i = 0; i < title.Length; i++)
                {
                    DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
                    col.HeaderText = title[i];
                    col.Name = "col" + i;
                    dataGridView1.Columns.Add(col);
                }
            }
            pausebtn.Text = "取消";
            // Cancel is offered only when there are good rows to upload.
            pausebtn.Visible = rightlist.Count > 1 ? true : false; ;
            // Packaging starts only if some row passed and Check did not fail.
            if (rightlist.Count > 1 && iswork)
            {
                makepackage();
            }
            else
            {
                iswork = false;

                #region //
                // OnError is raised with a fixed message, then the form shows the summary and
                // stays open so the rows can be viewed or exported.
                if (OnError != null)
                    OnError(this, new UploadStockEventArgs("没有正常的库存!",
                                                            new UploadStockParameter(1, 1, 1)));
                promptlbl.Text = "没有正常的库存...";
                pausebtn.Visible = true;
                pausebtn.Text = "关闭";
                label1.Text = "总库存条数:" + (recordlist.Count - 1).ToString() + "  异常库存条数:" + (errorlist.Count - 1).ToString();
                promptpnl.Height = 90;
                this.Height = 120;
                lookbtn.Visible = errorlist.Count > 1 ? true : false;
                OutBtn.Visible = errorlist.Count > 1 ? true : false;
                progressBar1.Value = progressBar1.Maximum;

                for (int i = 1; i < errorlist.Count; i++)
                {
                    string[] dr = (string[])errorlist[i];
                    dataGridView1.Rows.Add(dr);
                }
                #endregion
            }
            #endregion
        }

        void callbackmethod(IAsyncResult ar)
        {
            // Runs on the pool thread. EndInvoke completes the delegate call, then Invoke moves
            // chkover to the UI thread unless the form is already disposed.
            asynccheck del = (asynccheck)ar.AsyncState;
            del.EndInvoke(ar);
            if (!this.IsDisposed)
            this.Invoke(new chkhandle(chkover));
        }

        #region    //按钮设置
        //点击按钮
        private void pause_Click(object sender, EventArgs e)
        {
            // While work runs, a confirmed cancel reports the current row through OnPause, stops a
            // running transfer and closes, all only when OnPause has a subscriber. After
            // completion the same button reads "关闭" and just closes.
            if (pausebtn.Text == "取消")
            {
                if (iswork)
                {
                    if (MessageBox.Show("您确定要取消当前的操作吗？", "提示：", MessageBoxButtons.OKCancel) == DialogResult.OK)
                    {
                        if (OnPause != null)
                        {
                            UploadStockParameter uploadstockparameter = new UploadStockParameter();
                            uploadstockparameter.StartIndex = currentindex;
                            uploadstockparameter.EndIndex = currentindex;
                            UploadStockEventArgs args = new UploadStockEventArgs("暂停上传", uploadstockparameter);
                            OnPause(this, args);

                            // iswork is cleared before Close so FormClosing does not ask a second
                            // time.
                            iswork = false;
                            if(ftu.Guid!="")
                            {
                                ftu.CancelAsync();
                            }
                            Close();
                        }

                    }
                }
            }
            if (pausebtn.Text == "关闭")
            {
                Close();
            }
        }
        //从文件
        private void button2_Click(object sender, EventArgs e)
        {
            // Handler of the hidden Openfile button: it uploads a chosen file with the quantity,
            // cost and price columns, a blank company code and the current random string.
            OpenFileDialog of = new OpenFileDialog();

            if (of.ShowDialog() == DialogResult.OK)
            {
                Ticrecord icparam = new Ticrecord();
                icparam.ICPQuantity = true;
                icparam.ICPCostPrice = true;
                icparam.ICPPrice = true;
                StartLoad(icparam, of.FileName,"","", ftu.RndStr);
            }
        }
        //导出异常库存
        private void OutBtn_Click(object sender, EventArgs e)
        {
            // Only CSV is offered; through saveerrorrecord, the chosen path also replaces the
            // stored error-file path.
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "CSV|*.CSV";
            sfd.DefaultExt = ".CSV";

            if (sfd.ShowDialog() == DialogResult.OK)
            {
                saveerrorrecord(sfd.FileName);
            }
            sfd.Dispose();
        }
        //查看异常库存
        private void lookbtn_Click(object sender, EventArgs e)
        {

            // Grows the form to 500 pixels high and centres it vertically on the primary screen's
            // working area, then fills the space under the panel with the grid; 97 is the grid's
            // top, and 26 more is taken off its height.
            this.Height = 500;
            this.Top = (Screen.PrimaryScreen.WorkingArea.Height - 500) / 2;

            promptpnl.Visible = true;
            promptpnl.Top = 0;

            dataGridView1.Left = 0;
            dataGridView1.Top = 97;
            dataGridView1.Width = this.Width;
            dataGridView1.Height = this.Height - 97 - 26;

        }
        #endregion

        #region    //Form设置
        //调整大小
        private void Form1_Resize(object sender, EventArgs e)
        {
        }

        //关闭窗体
        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Removing the subscribers here releases the owner's handlers, so no event reaches
            // them after the form closes.
            OnPause = null;
            OnUpload = null;
            OnOver = null;
            OnError = null;           
        }

        private void uploadForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing while work runs needs confirmation, and choosing Cancel keeps the form open;
            // paths that close on purpose clear iswork first.
            if (iswork)
            {
                if (MessageBox.Show("您确定要取消当前的操作吗？", "提示：", MessageBoxButtons.OKCancel) == DialogResult.Cancel) e.Cancel = true;
            }
        }
        #endregion

        #region    //
        /// <summary>
        /// Work starts only once the dialog is visible, so the status text and bar can paint during
        /// loading.
        /// </summary>
        private void frmStockUpload_Shown(object sender, EventArgs e)
        {
            StartUpload(ticrecord, filename, savefilename, Companycode);
        }
        #endregion

        #region    //状态更新
        //更改状态
        void SetStatusText(String StatusText)
        {
            // DoEvents lets the form handle pending messages during the long synchronous reads,
            // then Refresh repaints the label at once.
            Application.DoEvents();
            promptlbl.Text = StatusText;
            this.Refresh();
        }

        //显示比率
        void SetStatusText(String StatusText, int ProgressPercentage)
        {
            // Goes through the progress handler, so its range rule applies and a call from a
            // worker thread is marshalled to the UI thread.
            ft_ProgressChanged(null, new ProgressChangedEventArgs(ProgressPercentage, StatusText));
        }
        void SetStatusText(String StatusText,int CurIndex ,int Count)
        {
            #region
            // Updates only for large counts: step is Count/100 and must exceed 500, so Count must
            // be at least 50100. For Count 60000 the step is 600, so row 600 shows 1% and the text
            // changes every 600 rows; smaller files show no per-row progress.
            int step = Count / 100; //整数
            if (step != 0 && CurIndex % step == 0 && step > 500)
            {
                string s = string.Format(StatusText+" {0} / {1}", CurIndex, Count);
                 SetStatusText(s, (int)((decimal)CurIndex / (decimal)Count * 100));
            }
            #endregion
        }

        #endregion  

        #region    //控件布局
        /// <summary>
        /// The panel docks at the top and holds the status label, bar and buttons; the grid sits
        /// below it, and lookbtn_Click moves it into view.
        /// </summary>
        private Panel promptpnl;
        private Label promptlbl;        
        private ProgressBar progressBar1;
        private Button pausebtn;
        private Button Openfile;
        private Button OutBtn;
        private Button lookbtn;
        private Label label1;
        private DataGridView dataGridView1;
        #endregion

        private System.ComponentModel.IContainer components = null;
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.promptpnl = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.OutBtn = new System.Windows.Forms.Button();
            this.lookbtn = new System.Windows.Forms.Button();
            this.pausebtn = new System.Windows.Forms.Button();
            this.Openfile = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.promptlbl = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.promptpnl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // promptpnl
            // 
            this.promptpnl.Controls.Add(this.label1);
            this.promptpnl.Controls.Add(this.OutBtn);
            this.promptpnl.Controls.Add(this.lookbtn);
            this.promptpnl.Controls.Add(this.pausebtn);
            this.promptpnl.Controls.Add(this.Openfile);
            this.promptpnl.Controls.Add(this.progressBar1);
            this.promptpnl.Controls.Add(this.promptlbl);
            this.promptpnl.Dock = System.Windows.Forms.DockStyle.Top;
            this.promptpnl.Location = new System.Drawing.Point(0, 0);
            this.promptpnl.Name = "promptpnl";
            this.promptpnl.Size = new System.Drawing.Size(552, 128);
            this.promptpnl.TabIndex = 6;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(26, 75);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 12);
            this.label1.TabIndex = 11;
            // 
            // OutBtn
            // 
            this.OutBtn.Location = new System.Drawing.Point(460, 64);
            this.OutBtn.Name = "OutBtn";
            this.OutBtn.Size = new System.Drawing.Size(85, 23);
            this.OutBtn.TabIndex = 10;
            this.OutBtn.Text = "导出异常库存";
            this.OutBtn.UseVisualStyleBackColor = true;
            this.OutBtn.Visible = false;
            this.OutBtn.Click += new System.EventHandler(this.OutBtn_Click);
            // 
            // lookbtn
            // 
            this.lookbtn.Location = new System.Drawing.Point(370, 64);
            this.lookbtn.Name = "lookbtn";
            this.lookbtn.Size = new System.Drawing.Size(85, 23);
            this.lookbtn.TabIndex = 9;
            this.lookbtn.Text = "查看异常库存";
            this.lookbtn.UseVisualStyleBackColor = true;
            this.lookbtn.Visible = false;
            this.lookbtn.Click += new System.EventHandler(this.lookbtn_Click);
            // 
            // pausebtn
            // 
            this.pausebtn.Location = new System.Drawing.Point(472, 35);
            this.pausebtn.Name = "pausebtn";
            this.pausebtn.Size = new System.Drawing.Size(75, 23);
            this.pausebtn.TabIndex = 8;
            this.pausebtn.Text = "取消";
            this.pausebtn.UseVisualStyleBackColor = true;
            this.pausebtn.Visible = false;
            this.pausebtn.Click += new System.EventHandler(this.pause_Click);
            // 
            // Openfile
            // 
            this.Openfile.Location = new System.Drawing.Point(524, 6);
            this.Openfile.Name = "Openfile";
            this.Openfile.Size = new System.Drawing.Size(75, 23);
            this.Openfile.TabIndex = 7;
            this.Openfile.Text = "Open";
            this.Openfile.UseVisualStyleBackColor = true;
            this.Openfile.Visible = false;
            this.Openfile.Click += new System.EventHandler(this.button2_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.progressBar1.Location = new System.Drawing.Point(29, 35);
            this.progressBar1.MarqueeAnimationSpeed = 5;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(427, 23);
            this.progressBar1.Step = 1;
            this.progressBar1.TabIndex = 6;
            this.progressBar1.Value = 5;
            this.progressBar1.Visible = false;
            // 
            // promptlbl
            // 
            this.promptlbl.Location = new System.Drawing.Point(27, 12);
            this.promptlbl.Name = "promptlbl";
            this.promptlbl.Size = new System.Drawing.Size(429, 20);
            this.promptlbl.TabIndex = 0;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.ColumnHeader;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new System.Drawing.Point(0, 99);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.Size = new System.Drawing.Size(611, 70);
            this.dataGridView1.TabIndex = 9;
            // 
            // frmStockUpload
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(552, 95);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.promptpnl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmStockUpload";
            this.Text = "酷管家库存上传";
            this.Shown += new System.EventHandler(this.frmStockUpload_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.uploadForm_FormClosing);
            this.Resize += new System.EventHandler(this.Form1_Resize);
            this.promptpnl.ResumeLayout(false);
            this.promptpnl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
