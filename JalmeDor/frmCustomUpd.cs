/*
 * Reads a customer/supplier spreadsheet (CSV, XLS or XLSX), validates each data row, then hands
 * the valid rows out in batches of up to ten through events. StartLoad stores the inputs and shows
 * the form modally, and the Shown handler calls StartUpload. StartUpload loads the file into
 * recordlist synchronously, then runs Check on a background delegate, which splits the rows into
 * rightlist and errorlist. The completion callback marshals chkover onto the UI thread, and
 * chkover starts the first makepackage. Each batch raises OnUpload, and uploadok must be called
 * back with the accepted batch to advance currentindex and trigger the next batch or the final
 * summary.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Text;
using DOExcel;
using DOExcel.Excel;
using Bradavio.StockManager.Client;
using Bradavio.StockManager.Protocol.CmdParameters.V1;
using System.Windows.Forms;

namespace JalmeDor
{
    public partial class frmCustomUpd : Form
    {
        /// <summary>
        /// Raw rows as string arrays, filled by loadfile. Index 0 is the header row, and CSV rows
        /// may be null.
        /// </summary>
        private ArrayList recordlist = new ArrayList();
        /// <summary>
        /// Index 0 holds the header string array and every later entry is a Tcustomerrecord, so
        /// index 0 is never uploaded.
        /// </summary>
        private ArrayList rightlist = new ArrayList();
        /// <summary>
        /// Index 0 is the 14-column header with the failure-reason column first, and later entries
        /// are 14-element rows. A Count of 1 therefore means no errors.
        /// </summary>
        private ArrayList errorlist = new ArrayList();
        private string filename = "";
        /// <summary>
        /// Default target for saveerrorrecord, replaced by StartLoad or StartUpload when a
        /// non-blank name is passed.
        /// </summary>
        private string savefilename = Path.Combine(Application.StartupPath, "error.csv");
       
        /// <summary>
        /// True from the start of loading until the upload finishes, fails or is cancelled. While
        /// true, closing the form asks for confirmation.
        /// </summary>
        private bool iswork = false;
        /// <summary>
        /// Starts at 1 to skip the header row. Between makepackage and uploadok it holds the last
        /// row sent, and after uploadok it holds the next row to send.
        /// </summary>
        private int currentindex = 1;
        /// <summary>
        /// Supplies the Iscustomer flag that makepackage stamps on every uploaded record.
        /// </summary>
        private TcustomerTransevent checkitem;
        public frmCustomUpd()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Raised when the user confirms a cancel while work is running, with StartIndex and
        /// EndIndex both set to currentindex.
        /// </summary>
        public event UploadCustomerEventHandler OnPause;
        
        /// <summary>
        /// Raised once per batch by makepackage. The receiver is expected to answer by calling
        /// uploadok.
        /// </summary>
        public event UploadCustomerEventHandler OnUpload;
        
        /// <summary>
        /// Raised once when uploadok sees that every valid row has been sent.
        /// </summary>
        public event UploadCustomerEventHandler OnOver;
        
        /// <summary>
        /// Raised by chkover when no valid data row is left after checking.
        /// </summary>
        public event UploadCustomerEventHandler OnError;
        
        /// <summary>
        /// Advances the upload after a batch is accepted. With rightlist.Count 21 (header plus 20
        /// rows), batch EndIndex 10 gives currentindex 11 and 11*80/21+20 = 61%. The next batch,
        /// with EndIndex 20, gives 21, which is 100% and finishes.
        /// </summary>
        public void uploadok(object sender, UploadCustomerEventArgs e)
        {
            // EndIndex is the last row of the batch the server took; the next batch starts after it.
            currentindex = e.Customers.EndIndex + 1;
            // The label percentage is computed before the clamp below, while the bar value is
            // computed after it. Checking took the bar to 20%, so uploading fills the remaining
            // 80.
            promptlbl.Text = Convert.ToString(currentindex * 80 / rightlist.Count + 20) + "%";
            if (currentindex > rightlist.Count)
                currentindex = rightlist.Count;
            progressBar1.Value = (currentindex * 80 / rightlist.Count + 20);
            progressBar1.Visible = true;

            // rightlist[0] is the header row and currentindex the next row to send, so reaching
            // Count ends the upload; otherwise the next batch of up to ten is sent.
            if (currentindex >= rightlist.Count)
            {
                promptlbl.Text = "上传完成...";
                UploadCustomerParameter up = new UploadCustomerParameter();
                up.EndIndex = currentindex;
                up.StartIndex = currentindex;                
                progressBar1.Value = progressBar1.Maximum;
                UploadCustomerEventArgs ev = new UploadCustomerEventArgs("上传完成", up);
                if (OnOver != null) OnOver(this, ev);
                iswork = false;
                pausebtn.Visible = true;
                pausebtn.Text = "关闭";
                // Both counts subtract 1 for the header row. The total still includes CSV rows
                // that Check skipped as null.
                label1.Text = "总记录数:" + (recordlist.Count - 1).ToString() + "  异常数:" + (errorlist.Count - 1).ToString();
                promptpnl.Height = 90;
                this.Height = 120;
                // The view and export buttons appear only when at least one error row exists
                // beyond the header.
                lookbtn.Visible = errorlist.Count > 1;
                OutBtn.Visible = errorlist.Count > 1;
                if (errorlist.Count > 1)
                {
                    dataGridView1.Columns.Clear();
                    string[] title = (string[])errorlist[0];
                    for (int i = 0; i < title.Length; i++)
                    {
                        DataGridViewTextBoxColumn dgvtbc = new DataGridViewTextBoxColumn();
                        dgvtbc.HeaderText = title[i];
                        dgvtbc.Name = "col" + i;
                        dataGridView1.Columns.Add(dgvtbc);
                    }
                    for (int i = 1; i < errorlist.Count; i++)
                    {
                        string[] str = (string[])errorlist[i];
                        dataGridView1.Rows.Add(str);
                    }
                }
                // Without errors the form closes before the message box appears. With errors it
                // stays open and is enlarged to show the grid.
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
            }
            else makepackage();

        }

        /// <summary>
        /// Writes every errorlist entry, header included, as comma-joined lines of quoted fields in
        /// the system default code page. An empty fname keeps the earlier path.
        /// </summary>
        public void saveerrorrecord(string fname)
        {
            // Nothing is written, and savefilename is left unchanged, when errorlist holds only
            // its header.
            if (errorlist.Count > 1)
            {
                if (fname != "") savefilename = fname;
                FileStream fs = new FileStream(savefilename, FileMode.Create, FileAccess.ReadWrite);
                StreamWriter sw = new StreamWriter(fs, Encoding.Default);
                for (int i = 0; i < errorlist.Count; i++)
                {
                    string str = "";
                    string[] row = (string[])errorlist[i];
                    for (int j = 0; j < row.Length; j++)
                    {
                        // Every field is wrapped in double quotes after passing through
                        // ImportHelper.CsvValue, and fields are separated by commas.
                        str += "\"" + FileUploader.ImportHelper.CsvValue(row[j]) + "\"";
                        if (j < row.Length - 1) str += ",";
                    }
                    sw.WriteLine(str);
                    str = "";
                }
                sw.Close();
                fs.Close();
                sw.Dispose();
                fs.Dispose();
            }
        }

        /// <summary>
        /// Stores the arguments and opens the form modally. The actual work starts from the Shown
        /// handler, so the dialog is on screen before the file is read. Once it closes it is disposed.
        /// </summary>
        public void StartLoad(TcustomerTransevent e, string fname, string savename)
        {
            checkitem = e;
            filename = fname;
            savefilename = savename;
            // ShowDialog blocks until the form closes, so Dispose runs only after the upload has
            // finished, been cancelled or failed.
            ShowDialog();
            Dispose();
        }

        private delegate void StartUploadDlg(string fname,string savename);

        /// <summary>
        /// Resets all per-run state so that a second call starts from an empty list and row 1.
        /// </summary>
        private void StartUpload(string fname,string savename)
        {
            recordlist.Clear();
            rightlist.Clear();
            errorlist.Clear();
            currentindex = 1;
            label1.Text = "";

            filename = fname;
            // A blank savename keeps the path already stored.
            if (savename.Trim() != "") savefilename = savename;
            promptpnl.Visible = true;
            promptpnl.Dock = DockStyle.Fill;
            promptlbl.Text = "文件加载中...";
            iswork = true;

            progressBar1.Visible = true;
            // loadfile already shows its own message for most failures, so this second message
            // also follows them.
            if (!loadfile())
            {
                MessageBox.Show("打开文件失败，请用EXCEL打开，并重新保存", "提示:");
                iswork = false;
                return;
            }

            // With the bar's maximum of 100, this sets it to 5 after loading and to 20 before
            // checking starts.
            progressBar1.Value = Convert.ToInt32(0.05 * progressBar1.Maximum);
            string[] first = (string[])recordlist[0];
            string[] relist = new string[14];

            // The header is shifted right by one to make room for the reason column. A 15-column
            // header keeps its first 13 cells, while a 10-column header leaves cells 11 to 13
            // null.
            Array.Copy(first, 0, relist, 1, Math.Min(13, first.Length));

            relist[0] = "失败原因";
            rightlist.Add(first);
            errorlist.Add(relist);
            promptlbl.Text = "文件检测中...";

            progressBar1.Value = Convert.ToInt32(0.2 * progressBar1.Maximum);
            // BeginInvoke runs Check on a thread-pool thread so the dialog stays responsive. The
            // callback passes the delegate itself as state so EndInvoke can be called on it.
            asynccheck ac = new asynccheck(Check);
            IAsyncResult iar = ac.BeginInvoke(new AsyncCallback(callbackmethod), ac);                  

        }

        /// <summary>
        /// Builds the next batch from rightlist starting at currentindex and raises OnUpload with
        /// it.
        /// </summary>
        public void makepackage()
        {
            UploadCustomerParameter up = new UploadCustomerParameter();
            up.StartIndex = currentindex;
            // With rightlist.Count 21 and currentindex 11, TotalCount is min(10, 10) = 10 and
            // EndIndex is 20, so the batch covers rows 11 to 20 inclusive.
            up.TotalCount = Math.Min(10, rightlist.Count - currentindex);
            up.EndIndex = up.TotalCount + currentindex - 1;
            for (int i = currentindex; i < currentindex + up.TotalCount; i++)
            {
                CustomerInfo ci = new CustomerInfo();
                Tcustomerrecord customrecord = (Tcustomerrecord)rightlist[i];
                ci.Address = customrecord.Address;
                ci.CompanyName = customrecord.CompanyName;
                ci.Email = customrecord.Email;
                ci.Fax = customrecord.Fax;
                ci.IsCustomer = customrecord.IsCustomer;
                ci.Memo = customrecord.Memo;
                ci.Pcode = customrecord.Pcode;
                ci.Person = customrecord.Person;
                ci.Postal = customrecord.Postal;
                ci.Postion = customrecord.Postion;
                ci.QQ = customrecord.QQ;
                ci.Tel = customrecord.Tel;
                ci.Mobile = customrecord.Mobile;
                ci.Weburl = customrecord.Weburl;
                // This overrides the IsCustomer value copied from the record a few lines above, so
                // the flag from checkitem always wins.
                ci.IsCustomer = checkitem.Iscustomer;
                up.CustomerList.Add(ci);
            }
            // currentindex now points at the last row sent, not the next one. uploadok then moves
            // it past the EndIndex the server reports back.
            currentindex = up.EndIndex;
            if (OnUpload != null)
            {
                UploadCustomerEventArgs ev = new UploadCustomerEventArgs("数据上传中", up);
                OnUpload(this, ev);
            }

        }

        private delegate void ProgressChangedDelegate(object sender, ProgressChangedEventArgs e);

        /// <summary>
        /// Fills recordlist from the first sheet or the whole CSV. It returns false for a blank
        /// name, a missing file, an unsupported extension or a read exception, showing a message in
        /// every case except the blank name.
        /// </summary>
        private bool loadfile()
        {
            if (filename.Trim() != "")
            {
                FileInfo fi = new FileInfo(filename);
                if (!fi.Exists)
                {
                    MessageBox.Show("文件不存在!!!");
                    return false;
                }
                switch (fi.Extension.ToUpper())
                {
                    case ".CSV":
                        {
                            SetStatusText("读取CSV文件内容...");
                            try
                            {
                                // Each row is reported to SetStatusText, which only updates the
                                // display for very large files.
                                DOExcel.Csv.xiaoraoread xr = new DOExcel.Csv.xiaoraoread(filename);
                                for (int i = 0; i < xr.RowCount; i++)
                                {
                                    string[] arr = xr.getrow(i);
                                    recordlist.Add(arr);
                                    SetStatusText("正在读取CSV文件内容...", i, xr.RowCount);
                                }
                            }
                            catch
                            {
                                MessageBox.Show("读取文件内容出错，请确认文件格式是否正确！");
                                return false;
                            }
                        }
                        break;
                    case ".XLS":
                        {
                            SetStatusText("读取Excel文件内容...");
                            try
                            {
                                DOExcel.Excel.Workbook wb = new DOExcel.Excel.Workbook(filename);
                                DOExcel.Excel.Worksheet ws = wb.Sheets[0];
                                // Row numbers are cast to ushort and null rows are skipped without
                                // a placeholder, so recordlist positions need not match sheet row
                                // numbers.
                                for (uint i = ws.Rows.MinRow; i <= ws.Rows.MaxRow; i++)
                                {
                                    DOExcel.Excel.Row r = ws.Rows[(ushort)i];
                                    if (r != null)
                                    {
                                        // Each array is sized by its own row's highest column, and
                                        // empty cells stay null. Check turns nulls and missing
                                        // positions into empty strings.
                                        string[] arr = new string[r.Cells.MaxCol + 1];
                                        for (uint j = r.Cells.MinCol; j <= r.Cells.MaxCol; j++)
                                        {
                                            DOExcel.Excel.Cell c = r.Cells[(byte)j];
                                            if (c != null)
                                                arr[j] = c.FormattedValue();
                                        }
                                        recordlist.Add(arr);
                                    }
                                    SetStatusText("正在读取Excel文件内容...", (int)i, (int)ws.Rows.MaxRow);
                                }
                            }
                            catch
                            {
                                MessageBox.Show("读取文件内容出错，请确认文件格式是否正确！");
                                return false;
                            }
                        }
                        break;
                    case ".XLSX":
                        {
                            SetStatusText("读取Excel2007文件内容...");
                            try
                            {
                                IWorkbook wb = new DOExcel.Excel2007.Workbook(filename);
                                IWorksheet ws = wb.Worksheets.GetWorksheetByIndex(0);
                                // Unlike the XLS branch, the array width here comes from the
                                // sheet's last column, so every row has the same length.
                                for (uint i = ws.FirstRow; i <= ws.LastRow; i++)
                                {
                                    IRow r = ws.Rows.GetRow(i);
                                    if (r != null)
                                    {
                                       
                                            string[] arr = new string[ws.LastCol + 1];
                                            for (uint j = ws.FirstCol; j <= ws.LastCol; j++)
                                            {
                                                ICell c = r.GetCell(j);
                                                if (c != null)
                                                    arr[j] = c.GetFormattedValue();
                                            }
                                            recordlist.Add(arr);
                                      
                                    }
                                    SetStatusText("正在读取Excel2007文件内容...", (int)i, (int)ws.LastRow);
                                }
                            }
                            catch
                            {
                                MessageBox.Show("读取文件内容出错，请确认文件格式是否正确！");
                                return false;
                            }
                        }
                        break;
                    // The message names the extension that was rejected. Only CSV, XLS and XLSX,
                    // matched case-insensitively, are read.
                    default:
                        MessageBox.Show("不支持 " + fi.Extension.ToUpper() + "格式的文件！", "格式错误", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                }
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Trims the value, then transforms it by _type. Types 0 and 2 swap quote, comma and
        /// similar characters for full-width forms, and type 2 also removes tabs. Types 1 and 3
        /// substitute "0" or "0.00" for blanks. The result is then cut to _len characters.
        /// </summary>
        private void Strfilter(ref string value,int _type,int _len)
        {
            string s = value.Trim();
            switch (_type)
            {
                case 0:
                    s = s.Trim().Replace("'", "’");
                    s = s.Trim().Replace(",", "，");                    
                    break;
                case 1:
                    s = (s == "") ? "0" : s;                    
                    break;
                case 2:
                    s = s.Trim().Replace("'", "’");
                    s = s.Trim().Replace(",", "，");
                    s = s.Trim().Replace("%", "％");
                    s = s.Trim().Replace("\"", "“");
                    s = s.Trim().Replace("\t", "");
                    break;
                case 3:
                    s = (s == "") ? "0.00" : s;
                    break;
            }
            // A value exactly _len long goes through Substring(0, _len) and comes back unchanged,
            // so only longer values are shortened.
            if (s.Length < _len)
            {
                value = s;
            }
            else
            {
                value = s.Substring(0, _len);
            }
        }

        /// <summary>
        /// Blank or whitespace-only input is false. Otherwise the result depends on whether
        /// Convert.ToDecimal accepts the text under the current culture.
        /// </summary>
        private bool isnum(string value)
        {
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
        }


        private delegate void asynccheck();

        /// <summary>
        /// Runs on a background thread and classifies every row after the header. A row passes only
        /// when column 0 and column 1 are non-blank after trimming, and the thirteen leading
        /// columns map in order to the record fields.
        /// </summary>
        private void Check()
        {
            bool canadd = true;
            string errormsg;
            string strt="";
            try
            {


                for (int i = 1; i < recordlist.Count; i++)
                {
                    canadd = true;
                    errormsg = "";

                    Tcustomerrecord record = new Tcustomerrecord();
                    string[] row = (string[])recordlist[i];
                    // A blank CSV line is read back as a null row and skipped.
                    if (row == null) continue;
                    string[] relist = new string[14];

                    int k = 0;
                    // k always equals j here, so column j of the row feeds field j. Columns past
                    // the row's end read as empty.
                    for (int j = 0; j < 13; j++)
                    {
                        strt = (k >= row.Length) ? "" : row[k];
                        if (strt == null) strt = "";
                        switch (j)
                        {
                            case 0:
                                k++;
                                if (strt.Trim() == "")
                                {
                                    canadd = false;
                                    errormsg = "公司编码不能为空";
                                }
                                record.Pcode = strt;
                                break;
                            case 1:
                                k++;
                                if (strt.Trim() == "")
                                {
                                    canadd = false;
                                    // When both columns are blank this later message overwrites
                                    // the first, so only the company-name reason is recorded.
                                    errormsg = "公司名称不能为空";
                                }
                                record.CompanyName = strt;                                
                                break;
                            case 2:
                                k++;
                                record.Address = strt;
                                break;
                            case 3:
                                k++;
                                record.Postal = strt;
                                break;
                            case 4:
                                k++;
                                record.Fax = strt;
                                break;
                            case 5:
                                k++;
                                record.Weburl = strt;
                                break;
                            case 6:
                                k++;                                
                                record.Person = strt;                                
                                break;
                            case 7:
                                k++;
                                record.Postion = strt;                                
                                break;
                            case 8:
                                k++;
                                record.Tel = strt;                                
                               break;
                            case 9:
                                k++;
                                record.Mobile = strt;                                
                                break;
                            case 10:
                                k++;
                                record.QQ = strt;                                
                                break;
                            case 11:
                                k++;
                                record.Email = strt;                                
                                break;
                            case 12:
                                k++;
                                record.Memo = strt;
                                break;
                        }
                    }
                    if (!canadd)
                    {
                        // Error rows keep the import order, so each value sits under its source
                        // column in the shifted header.
                        relist[0] = errormsg;
                        relist[1] = record.Pcode;
                        relist[2] = record.CompanyName;
                        relist[3] = record.Address;
                        relist[4] = record.Postal;
                        relist[5] = record.Fax;
                        relist[6] = record.Weburl;
                        relist[7] = record.Person;
                        relist[8] = record.Postion;
                        relist[9] = record.Tel;
                        relist[10] = record.Mobile;
                        relist[11] = record.QQ;
                        relist[12] = record.Email;
                        relist[13] = record.Memo;
                        errorlist.Add(relist);
                    }
                    else rightlist.Add(record);
                }
            }
            catch
            {
                // Any exception stops the pass. Rows already sorted stay in the lists, and the
                // completion callback still runs chkover.
                MessageBox.Show("文件格式错误，请检查数据列顺序是否一致！");
                iswork = false;
            }
        }
        private delegate void chkhandle();

        /// <summary>
        /// Runs on the UI thread after Check. It prepares the error grid's columns, then starts the
        /// upload or, when nothing is valid, shows the final summary directly.
        /// </summary>
        private void chkover()
        {
            // This is a static setting, so it turns off cross-thread call checks for every control
            // in the process, not just this form.
            Control.CheckForIllegalCrossThreadCalls = false;
            if (errorlist.Count > 1)
            {
                dataGridView1.Columns.Clear();
                string[] title = (string[])errorlist[0];
                for (int i = 0; i < title.Length; i++)
                {
                    DataGridViewTextBoxColumn dgvtbc = new DataGridViewTextBoxColumn();
                    dgvtbc.HeaderText = title[i];
                    dgvtbc.Name = "col" + i;
                    dataGridView1.Columns.Add(dgvtbc);
                }
            }
            promptlbl.Text = "文件检测完毕...";
            pausebtn.Text = "取消";
            // rightlist.Count > 1 means at least one valid data row besides the header.
            pausebtn.Visible = rightlist.Count > 1;
            if (rightlist.Count > 1)
            {
                makepackage();
            }
            else
            {
                iswork = false;
                if (OnError != null)
                    OnError(this, new UploadCustomerEventArgs("没有正常的记录!", new UploadCustomerParameter(1,1,1)));
                promptlbl.Text = "没有正常的记录...";
                pausebtn.Visible = true;
                pausebtn.Text = "关闭";
                label1.Text = "总记录数:" + (recordlist.Count - 1).ToString() + "  异常数:" + (errorlist.Count - 1).ToString();
                promptpnl.Height = 90;
                this.Height = 120;
                lookbtn.Visible = errorlist.Count > 1;
                OutBtn.Visible = errorlist.Count > 1;
                progressBar1.Value = progressBar1.Maximum;
                for (int i = 1; i < errorlist.Count; i++)
                {
                    string[] arr = (string[])errorlist[i];
                    dataGridView1.Rows.Add(arr);
                }
            }
        }

        /// <summary>
        /// EndInvoke is called before switching threads, so Check has fully finished before chkover
        /// reads the lists.
        /// </summary>
        private void callbackmethod(IAsyncResult ar)
        {
            asynccheck ac = (asynccheck)ar.AsyncState;
            ac.EndInvoke(ar);
            this.Invoke(new chkhandle(chkover));
        }

        /// <summary>
        /// Returns the raw list size, which includes the header row, so one error row reads as "2".
        /// Before the first run it is "0".
        /// </summary>
        public string errorcount
        {
            get
            {
                return errorlist.Count.ToString();
            }
        }

        /// <summary>
        /// The button's caption selects the action. The "取消" caption cancels only while work is
        /// running and after confirmation.
        /// </summary>
        private void pause_Click(object sender, EventArgs e)
        {
            if (pausebtn.Text == "取消")
            {
                if (iswork)
                {
                    if (MessageBox.Show("您确定要取消当前的操作吗？", "提示：", MessageBoxButtons.OKCancel) != DialogResult.OK) return;

                    if (OnPause != null)
                    {
                        UploadCustomerParameter up = new UploadCustomerParameter();
                        up.StartIndex = currentindex;
                        up.EndIndex = currentindex;
                        UploadCustomerEventArgs ev = new UploadCustomerEventArgs("取消上传", up);
                        OnPause(this, ev);
                        // iswork is cleared before Close so the FormClosing handler does not ask a
                        // second time. If OnPause has no subscribers, the form neither marks
                        // itself idle nor closes.
                        iswork = false;
                        Close();
                    }
                }
            }
            // This is checked separately after the cancel branch. Once work is done the caption is
            // "关闭" and the button only closes the form.
            if (pausebtn.Text == "关闭")
            {
                Close();
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The chosen path goes to saveerrorrecord, which writes nothing when there are no error
        /// rows.
        /// </summary>
        private void OutBtn_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();

            saveFileDialog1.Filter = "CSV|*.CSV";
            saveFileDialog1.DefaultExt = ".CSV";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                saveerrorrecord(saveFileDialog1.FileName);
            }
            saveFileDialog1.Dispose();
        }

        private void lookbtn_Click(object sender, EventArgs e)
        {            
            this.Height = 500;
            // The form is centred vertically on the primary screen's working area for its new
            // height of 500.
            this.Top = (Screen.PrimaryScreen.WorkingArea.Height - 500) / 2;
            promptpnl.Visible = true;
            promptpnl.Top = 0;
            dataGridView1.Left = 0;
            dataGridView1.Top = 97;
            dataGridView1.Width = this.Width;
            // The grid fills the space below the prompt panel, with 26 pixels left for the window
            // frame.
            dataGridView1.Height = this.Height-97-26;
        }

        private void Form1_Resize(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Dropping every subscriber means nothing raised after the dialog has closed reaches
        /// outside handlers.
        /// </summary>
        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            OnPause = null;
            OnUpload = null;
            OnOver = null;
            OnError = null;
        }

        /// <summary>
        /// Cancelling the close keeps the run going. Confirming closes the form without raising
        /// OnPause.
        /// </summary>
        private void uploadForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (iswork)
            {
                if (MessageBox.Show("您确定要取消当前的操作吗？", "提示：", MessageBoxButtons.OKCancel) != DialogResult.OK) e.Cancel = true;                
            }
        }

        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void uploadForm_Load(object sender, EventArgs e)
        {

        }

        private void frmStockUpload_Activated(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Starting from Shown means the dialog is already visible while the file is read
        /// synchronously on the UI thread.
        /// </summary>
        private void frmCustomUpd_Shown(object sender, EventArgs e)
        {
            StartUpload(filename, savefilename);
        }

        /// <summary>
        /// Re-invokes itself on the UI thread when called from another thread, so the control
        /// updates always happen on the thread that owns them.
        /// </summary>
        private void ft_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                ProgressChangedDelegate d = new ProgressChangedDelegate(ft_ProgressChanged);
                this.Invoke(d, new object[] { sender, e });
            }
            else
            {
                // Values of 0 and of the bar's maximum or above are ignored, which leaves the
                // label and bar untouched at both ends.
                if (e.ProgressPercentage > 0 && e.ProgressPercentage < this.progressBar1.Maximum)
                {
                    this.promptlbl.Text = e.UserState.ToString() + " - " + Convert.ToString(e.ProgressPercentage) + "%";
                    this.progressBar1.Value = e.ProgressPercentage;
                    // The bar is hidden whenever the status text contains "waiting", ignoring
                    // case.
                    this.progressBar1.Visible = e.UserState.ToString().ToLower().IndexOf("waiting") < 0;

                    this.Refresh();
                }
            }
        }

        /// <summary>
        /// DoEvents lets queued window messages run first, because loading blocks the UI thread.
        /// </summary>
        private void SetStatusText(string StatusText)
        {
            Application.DoEvents();
            this.promptlbl.Text = StatusText;
            this.Refresh();
        }

        private void SetStatusText(string StatusText, int ProgressPercentage)
        {
            ft_ProgressChanged(null, new ProgressChangedEventArgs(ProgressPercentage, StatusText));
        }

        /// <summary>
        /// Reports only every Count/100-th row, and only when that step exceeds 500, so files under
        /// 50,100 rows never update here. With Count 60,000 the step is 600, and row 30,000 reports
        /// 50%.
        /// </summary>
        private void SetStatusText(string StatusText, int CurIndex, int Count)
        {
            int skip = Count / 100;
            if (skip != 0 && CurIndex % skip == 0 && skip > 500)
            {
                string str = string.Format(StatusText + " {0} / {1}", CurIndex, Count);
                SetStatusText(str, (int)((decimal)CurIndex / Count * 100));
            }
        }
    }
}
