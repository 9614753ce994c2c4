/*
 * Reads a CSV, XLS or XLSX file, checks each data row against a list of column definitions, writes
 * the accepted rows to a GB2312 CSV in the temp folder, optionally zips it, and hands the transfer
 * to the base upload class, all inside the worker's OnDoWork. OnDoWork runs InitUploader,
 * LoadFile, CheckData, MakePackage, UploadFile and ImportData in that order, setting _step before
 * each and stopping at the first one that returns false or sees a cancel request. Raw rows go to
 * _recordlist with the header at index 0, and CheckData then splits them into _rightlist and
 * _errorlist. The bcontinue field is the shared stop flag: event handlers and column checks
 * receive it by reference, and setting it false ends the run at the next check. ColDefineList
 * holds the definitions, ImportHelper offers string filters and tests, and derived classes hook in
 * through the virtual step methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Bradavio.StockManager.Protocol;
using System.IO;
using DOExcel;
using Bradavio.StockManager.Client;
using MTOM_Library;
using DOExcel.Csv;
using DOExcel.Excel;
using DOExcel.Excel2007;

namespace JalmeDor
{
    /// <summary>
    /// Excel与服务端对应的上传类
    /// </summary>
    public class FileUploader : MTOM_Library.FileTransferUpload
    {
        #region 公共成员
        /// <summary>
        /// 上传步骤枚举
        /// </summary>
        public enum UploadStep {
            /// <summary>
            /// US_NONE is only set by the constructor; OnDoWork moves through the other values in
            /// declaration order, and US_UPLOADFILE stays set through both packaging and the
            /// transfer.
            /// </summary>
            US_NONE,
            US_INIT,
            US_LOADFILE,
            US_CHECKROW,
            US_UPLOADFILE,
            US_IMPORT
        }
        /// <summary>
        /// 列定义类
        /// </summary>
        public class ColDefine{
            /// <summary>
            /// 列名
            /// </summary>
            public string ColName="";
            /// <summary>
            /// 默认值
            /// </summary>
            public string DefaultValue="";
            /// <summary>
            /// 是否是要上传的
            /// </summary>
            public bool IsImportCol=false;
            /// <summary>
            /// 行顺序，由程序赋值
            /// </summary>
            public int Index = -1;
            /// <summary>
            /// 构造函数
            /// </summary>
            /// <param name="colname">列名</param>
            /// <param name="isimport">是否是要上传的</param>
            public ColDefine(string colname,bool isimport){
                // Index stays -1 until ColDefineList.Add gives the definition its position.
                this.ColName = colname;
                this.IsImportCol = isimport;
            }
            /// <summary>
            /// 构造函数
            /// </summary>
            /// <param name="colname">列名</param>
            /// <param name="isimport">是否是要上传的</param>
            /// <param name="defvalue">默认值(当isimport为false时有效)</param>
            public ColDefine(string colname,bool isimport,string defvalue):this(colname,isimport)
            {
                // The default is copied into new rows by ColDefineList.CreateRow, so it survives
                // only in columns that are not import columns or that the file row is too short to
                // fill.
                this.DefaultValue = defvalue;
            }
            /// <summary>
            /// 数据过滤
            /// </summary>
            /// <param name="value">要过滤的值</param>
            /// <returns>返回过滤后的值</returns>
            public virtual string FilterValue(string value)
            {
                // Called by ColDefineList.CreateRow on each file value placed in an import column;
                // this base version returns the value unchanged, and overrides can clean or
                // reformat it.
                return value;
            }
            /// <summary>
            /// 数据校验，可重载
            /// </summary>
            /// <param name="value">校验值</param>
            /// <param name="errmsg">错误信息</param>
            /// <param name="bcontinue">true:返回当前行;false:放弃该行</param>
            /// <returns>false:校验不通过；true:校验通过</returns>
            public virtual bool CheckValue(string value, ref string errmsg, ref bool bcontinue)
            {
                // Called by ColDefineList.CheckRowData for each import column, with "" when the
                // row is shorter than the import columns; this base version accepts everything. An
                // override returns false to mark the row as an error, and sets bcontinue false to
                // stop the whole run, since that flag feeds the uploader's shared stop flag.
                return true;
            }
        }
        /// <summary>
        /// 列定义结构类：应该派生，重载成员：ColDefineClass
        /// </summary>
        public class ColDefineList{
            /// <summary>
            /// Keys are the positions 0..Count-1 handed out by Add in call order, so the int
            /// indexer and CreateRow can look definitions up by position; nothing here removes
            /// entries.
            /// </summary>
            private Dictionary<int,ColDefine> _dict;
            /// <summary>
            /// 构造函数
            /// </summary>
            public ColDefineList()
            {
                _dict = new Dictionary<int,ColDefine>(10);
            }
            /// <summary>
            /// 定义的列数
            /// </summary>
            public int Count { get { return _dict.Count; } }
            /// <summary>
            /// 根据顺序号返回相关的列定义
            /// </summary>
            /// <param name="index">下标从0开始</param>
            /// <returns></returns>
            public ColDefine this[int index]
            {
                get
                {
                    // Out-of-range positions give null instead of throwing.
                    if (index < 0 || index >= _dict.Count)
                        return null;
                    return _dict[index];
                }
            }
            /// <summary>
            /// 根据列名返回相关的列定义
            /// </summary>
            /// <param name="colname">列名</param>
            /// <returns></returns>
            public ColDefine this[string colname]
            {
                get
                {
                    ColDefine def = null;
                    // Names compare case-insensitively through ToLower and the first match wins,
                    // so with definitions "Qty" and "qty" only the earlier one is found; no match
                    // gives null.
                    foreach (KeyValuePair<int, ColDefine> lst in _dict)
                    {
                        if (lst.Value.ColName.ToLower() == colname.ToLower())
                        {
                            def = lst.Value;
                            break;
                        }
                    }
                    return def;
                }
            }
            /// <summary>
            /// 返回列定义的序号
            /// </summary>
            /// <param name="colname"></param>
            /// <returns></returns>
            public int ColIndex(string colname)
            {
                // Starts at -1 and steps once per entry before comparing, so the first entry
                // yields 0; it uses the same case-insensitive match as the string indexer, and
                // returns -1 when nothing matches.
                int index = -1;
                
                foreach (KeyValuePair<int, ColDefine> lst in _dict)
                {
                    index++;
                    if (lst.Value.ColName.ToLower() == colname.ToLower())
                    {
                        return index;
                    }
                }
                return -1;
            }
            /// <summary>
            /// 检查列顺序是否正确
            /// </summary>
            /// <param name="cols">列值</param>
            /// <returns></returns>
            public bool CheckColDefine(string[] cols)
            {
                // Only import columns are compared, in definition order, against the leading
                // header cells. For example, definitions A (import), B (not), C (import) accept
                // the header "a, c, x", since extra trailing cells are allowed, but reject "a"
                // alone because C has no cell left.
                int index = 0;
                foreach (KeyValuePair<int, ColDefine> lst in _dict)
                {
                    if (lst.Value.IsImportCol == false)
                        continue;
                    if (index >= cols.Length)
                        return false;
                    if (lst.Value.ColName.ToLower() != cols[index].ToLower())
                        return false;
                    index++;
                }
                return true;
            }
            /// <summary>
            /// 返回要上传的列(以逗号分隔)
            /// </summary>
            /// <returns></returns>
            public string GetImportCols() {
                // Joins the import column names with commas and drops the final comma, giving
                // "A,C" for the definitions above; with no import columns the result is "".
                string cols = "";

                foreach (KeyValuePair<int, ColDefine> lst in _dict)
                {
                    if (lst.Value.IsImportCol == false)
                        continue;

                    cols += lst.Value.ColName + ",";
                }
                if (cols.Trim() != "")
                {
                    cols = cols.Remove(cols.Length - 1);
                }
                return cols;
            }
            /// <summary>
            /// 返回所有列(以逗号分隔)
            /// </summary>
            /// <returns></returns>
            public string GetAllCols(){
                // Works like GetImportCols but over every definition, giving the header line that
                // MakePackage writes above the packaged rows.
                string cols = "";

                foreach (KeyValuePair<int, ColDefine> lst in _dict)
                {
                    cols += lst.Value.ColName + ",";
                }
                if (cols.Trim() != "")
                {
                    cols = cols.Remove(cols.Length - 1);
                }
                return cols;
            }
            /// <summary>
            /// 新增一个列定义
            /// </summary>
            /// <param name="colname">列名</param>
            /// <param name="isimport">是否上传</param>
            /// <param name="defvalue">默认值(当isimport为false时有效)</param>
            /// <returns>返回列序号</returns>
            public int Add(string colname, bool isimport, string defvalue)
            {
                return this.Add(new ColDefine(colname, isimport, defvalue));
            }
            /// <summary>
            /// 新增一个列定义
            /// </summary>
            /// <param name="colname">列名</param>
            /// <param name="isimport">是否是要上传的</param>
            /// <returns>返回列序号</returns>
            public int Add(string colname,bool isimport)
            {
                return this.Add(new ColDefine(colname, isimport));
            }
            /// <summary>
            /// 新增一个列定义
            /// </summary>
            /// <param name="colname">列名</param>
            /// <returns>返回列序号</returns>
            public int Add(string colname)
            {
                return this.Add(colname, false);
            }
            /// <summary>
            /// 插入新列定义
            /// </summary>
            /// <param name="coldef"></param>
            /// <returns>返回序号</returns>
            public int Add(ColDefine coldef)
            {
                // The key is the count before insertion and Index is the count after it minus one,
                // so both equal the new position: the first Add gives 0, the second 1.
                _dict.Add(_dict.Count, coldef);
                coldef.Index = _dict.Count-1;
                return coldef.Index;
            }
            /// <summary>
            /// 创建一个行(类型目前都为字符串)
            /// </summary>
            /// <returns></returns>
            public string[] CreateRow()
            {
                // The row always has one slot per definition, import or not, filled with the
                // default values.
                string[] rows = new string[_dict.Count];
                for (int i = 0; i < _dict.Count; i++)
                {
                    rows[i] = _dict[i].DefaultValue;
                }
                return rows;
            }
            /// <summary>
            /// 创建一个不为空的行
            /// </summary>
            /// <param name="rowdatas"></param>
            /// <returns></returns>
            public string[] CreateRow(string[] rowdatas)
            {
                // File values are placed in order onto import columns only, passing through
                // FilterValue; other columns keep their defaults, and import columns past the end
                // of rowdatas keep theirs too. For A (import), B (not, default "X"), C (import),
                // the input ["1","2"] gives ["1","X","2"] and ["1"] gives ["1","X",""].
                string[] rows = CreateRow();
                int index = 0;

                for (int i = 0; i < _dict.Count; i++)
                {
                    if (_dict[i].IsImportCol == false)
                        continue;

                    if (index >= rowdatas.Length)
                        break;

                    rows[i] = _dict[i].FilterValue(rowdatas[index]);
                    index++;
                }
                return rows;
            }
            /// <summary>
            /// 检查行数据
            /// </summary>
            /// <param name="rowdatas">行数据</param>
            /// <param name="errmsg">错误信息反馈</param>
            /// <param name="bcontinue">true:返回当前行;false:放弃该行</param>
            /// <returns>是否全部校验通过</returns>
            public bool CheckRowData(string[] rowdatas, ref string errmsg, ref bool bcontinue)
            {
                // errmsg is shared across columns, so each CheckValue sees, and may overwrite,
                // what earlier columns wrote.
                int errnums = 0;
                int index = 0;
                bool bret = true;

                foreach (KeyValuePair<int, ColDefine> lst in _dict)
                {
                    // bret starts true for each column, so only a column that clears it affects
                    // the stop flag.
                    bret = true;
                    if (lst.Value.IsImportCol == false)
                        continue;

                    if (index >= rowdatas.Length)
                    {
                        // A row too short for this import column is checked as "", which lets
                        // required-column checks fail it.
                        if (lst.Value.CheckValue("", ref errmsg, ref bret) == false)
                            errnums++;
                        
                        // Once any column reports false, bcontinue stays false: true with a false
                        // bret gives false, and false stays false.
                        bcontinue = bcontinue ? bret : false;
                        continue;
                    }

                    if (lst.Value.CheckValue(rowdatas[index], ref errmsg, ref bret) == false)
                        errnums++;
                    bcontinue = bcontinue ? bret : false;
                    index++;
                }
                // True only when no import column failed; every column is still checked after the
                // first failure.
                return errnums == 0;
            }
        }
        /// <summary>
        /// 常用辅助函数
        /// </summary>
        public class ImportHelper{
            /// <summary>
            /// 字符串过滤
            /// </summary>
            /// <param name="value"></param>
            /// <param name="_type"></param>
            /// <param name="_len">字段要求长度</param>
            public static void StrFilter(ref string value,int _type,int _len) {
                // Trims first. Types 0 and 2 swap the ASCII apostrophe and comma for their
                // full-width forms, and type 2 also swaps percent and double quote and drops tabs.
                // Types 1 and 3 turn an empty value into "0" or "0.00", and any other type only
                // trims. The result is then cut to _len characters: "  abc,d " with type 0 and
                // _len 3 becomes "abc，d" and then "abc".
                string tmpval = value.Trim();
                switch (_type)
                {
                    case 0: //字符串
                        tmpval = tmpval.Trim().Replace("'", "’");
                        tmpval = tmpval.Trim().Replace(",", "，");
                        break;
                    case 1: //数字
                        tmpval = tmpval == "" ? "0" : tmpval;
                        break;
                    case 2://成分字符串
                        tmpval = tmpval.Trim().Replace("'", "’");
                        tmpval = tmpval.Trim().Replace(",", "，");
                        tmpval = tmpval.Trim().Replace("%", "％");
                        tmpval = tmpval.Trim().Replace("\"", "“");
                        tmpval = tmpval.Trim().Replace("\t", "");
                        break;
                    case 3://成分字符串
                        tmpval = tmpval == "" ? "0.00" : tmpval;
                        break;
                }
                // A value exactly _len long goes through Substring unchanged, so only longer
                // values lose characters.
                if (tmpval.Length < _len)
                {
                    value = tmpval;
                }
                else {
                    value = tmpval.Substring(0, _len);
                }
            }
            /// <summary>
            /// 检查是否是数字串
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public static bool IsNum(string value) {
                try
                {
                    // Blank or whitespace input is not a number; null throws inside the try and
                    // also gives false.
                    if (value.Trim() == "") return false;

                    // Acceptance follows Convert.ToDecimal under the current culture; any
                    // exception it throws yields false.
                    Convert.ToDecimal(value); 
                    return true;
                }
                catch {
                    return false;
                }
            }
            /// <summary>
            /// Doubles each double quote, so the value stays whole inside a quoted CSV field.
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public static string CsvValue(string value) {
                return value == null ? "" : value.Replace("\"", "\"\"");
            }
            /// <summary>
            /// 检查是否是日期串
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public static bool IsDatetime(string value) {
                try
                {
                    // Same pattern as IsNum: blank or null gives false, otherwise the result is
                    // whether Convert.ToDateTime parses the value under the current culture.
                    if (value.Trim() == "") return false;
                    Convert.ToDateTime(value);
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// 错误发生事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="step">当前步骤</param>
        /// <param name="errmsg">操作员错误</param>
        public delegate void OnErrorEventHandler(object sender, UploadStep step, string errmsg);
        /// <summary>
        /// 开始加载文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="FileName">文件名,如果为空，就显示打开文件名,如果FileName为空且没返回文件名函数将退出</param>
        /// <param name="bcontinue">是否继续</param>
        public delegate void OnBeginLoadFileEventHandler(object sender,ref string FileName, ref bool bcontinue);
        /// <summary>
        /// 加载文件完毕
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="cols">Excel首行</param>
        /// <param name="rowcount">数据行总数(排除首行）</param>
        /// <param name="bcontinue">是否继续</param>
        public delegate void OnEndLoadFileEventHandler(object sender, string[] cols, int rowcount ,ref bool bcontinue);
        /// <summary>
        /// 检查每行数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="rows">行数据</param>
        /// <param name="rightrow">返回整理后的行数据</param>
        /// <param name="bright">是否有效行,如果为false将放入错误列表</param>
        /// <param name="errmsg">提示信息</param>
        /// <param name="bcontinue">是否继续</param>
        public delegate void OnCheckRowEventHandler(object sender, string[] rows, ref string[] rightrow,ref bool bright, ref string errmsg, ref bool bcontinue);
        /// <summary>
        /// 开始上传文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="remoteFileName">要保存的文件名,若空，则自动命名</param>
        /// <param name="bcontinue">是否继续</param>
        public delegate void OnBeginUploadFileEventHandler(object sender,ref string remoteFileName, ref bool bcontinue);
        /// <summary>
        /// 上传文件完毕
        /// </summary>
        /// <param name="sender"></param>
        public delegate void OnEndUploadFileEventHandler(object sender);
        /// <summary>
        /// 开始导入数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="bcontinue">是否继续</param>
        public delegate void OnBeginImportDataEventHandler(object sender, ref bool bcontinue);
        /// <summary>
        /// 导入数据完毕
        /// </summary>
        /// <param name="sender"></param>
        public delegate void OnEndImportDataEventHandler(object sender);
        /// <summary>
        /// 用户，程序取消时的通知事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="step">当前步骤</param>
        /// <param name="errs">错误行数</param>
        public delegate void OnCancelEventHandler(object sender, UploadStep step, int errs);
        /// <summary>
        /// 导入数据完毕
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="inrows">总行数</param>
        /// <param name="errrows">错误行数</param>
        public delegate void OnCompletedEventHandler(object sender, int inrows, int errrows);
        /// <summary>
        /// 进度状态反馈
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="statustext">反馈用户的操作文本</param>
        /// <param name="curindex">当前步骤</param>
        /// <param name="count">总步骤(目前应该是：10)</param>
        public delegate void OnUploadProgressChangedEventHandler(object sender, string statustext, int curindex, int count);


        /// <summary>
        /// Events are raised only when subscribed. OnBeginLoadFile, OnEndLoadFile, OnCheckRow and
        /// OnBeginUploadFile get the shared stop flag by reference, and setting it false ends the
        /// run.
        /// </summary>
        public event OnErrorEventHandler OnError;
        public event OnBeginLoadFileEventHandler OnBeginLoadFile;
        public event OnEndLoadFileEventHandler OnEndLoadFile;
        public event OnCheckRowEventHandler OnCheckRow;
        public event OnBeginUploadFileEventHandler OnBeginUploadFile;
        public event OnEndUploadFileEventHandler OnEndUploadFile;
        public event OnCancelEventHandler OnCancel;
        public event OnCompletedEventHandler OnCompleted;
        /// <summary>
        /// Step reports pass count 10, with indexes 1 to 5 and 9, while OnProgressChanged reports
        /// the base worker's percentages against 100.
        /// </summary>
        public event OnUploadProgressChangedEventHandler OnUploadProgressChanged;


        /// <summary>
        /// 手工反馈进度状态
        /// </summary>
        /// <param name="statustext">进度文本</param>
        /// <param name="index">当前步骤</param>
        /// <param name="count">总数</param>
        public delegate void DoProgressChangedEventDlg(string statustext,int index,int count);

        /// <summary>
        /// 随机数
        /// </summary>
        public string RndStr = "";
        /// <summary>
        /// 记录行集合
        /// </summary>
        protected ArrayList _recordlist = new ArrayList();
        /// <summary>
        /// 正确记录行集合
        /// </summary>
        protected ArrayList _rightlist = new ArrayList();
        /// <summary>
        /// 错误行集合(每行增加错误信息，第一列为错误信息)
        /// </summary>
        protected ArrayList _errorlist = new ArrayList();

        /// <summary>
        /// Shared stop flag: it is reset in InitUploader, passed by reference to event handlers and
        /// to ColDefines.CheckRowData, checked after each of those calls, and read by
        /// OnRunWorkerCompleted and IsCanceledByEventHandler.
        /// </summary>
        bool bcontinue = true;

        /// <summary>
        /// 构造函数
        /// </summary>
        public FileUploader()
        {
            this.WorkerReportsProgress = true;
            this.WorkerSupportsCancellation = true;
            CompressFile = true;
            RetryTimes = 50;
            // CancelErrors starts at 0, and CheckData stops only when it is above zero and the
            // error count passes it, so by default every row is checked.
            CancelErrors = 0;
            LocalFileName = "";
            RemoteFileName = "";
            // Starts with an empty ColDefineList; definitions must be added before IncludeCols is
            // set, because that setter looks them up.
            ColDefines = new ColDefineList();
            // With CheckColsTitle true, the file header must match the import columns and
            // IncludeCols rejects unknown names.
            CheckColsTitle = true;
            _errmsg = "";
            _errnums = 0;
            _realimportcount = 0;
            _step = UploadStep.US_NONE;
        }

        /// <summary>
        /// 手工触发进度条改变
        /// </summary>
        /// <param name="statustext"></param>
        /// <param name="index"></param>
        /// <param name="count"></param>
        protected void DoProgressChangedEvent(string statustext,int index,int count)
        {
            // An index below zero is reported as 0.
            if (index < 0) index = 0;
            if (OnUploadProgressChanged != null)
                OnUploadProgressChanged(this, statustext, index, count);
        }
        /// <summary>
        /// 错误发生事件
        /// </summary>
        /// <param name="errms"></param>
        protected void DoErrorEvent(string errms) {
            // The current _step goes with the message, so a handler can tell which stage failed.
            if(OnError!=null)
                OnError(this, _step, errms);
        }
        /// <summary>
        /// 取消事件
        /// </summary>
        protected void DoCancelEvent() {
            // Reports the error rows counted so far; it can be raised several times in one run,
            // from IsCanceled, CheckData and OnRunWorkerCompleted.
            if (OnCancel != null)
                OnCancel(this, _step, _errnums);
        }
        protected void DoCompletedEvent() {
            // Reports _realimportcount and the number of stored error rows.
            if (OnCompleted != null)
                OnCompleted(this, _realimportcount, _errorlist.Count);
        }

        #region 事件触发函数
        protected override void OnProgressChanged(System.ComponentModel.ProgressChangedEventArgs e)
        {
            // A state "Uploading" at 40 gives "Uploading - 40%", reported as index 40 of 100.
            string statustext = e.UserState.ToString() + " - " + Convert.ToString(e.ProgressPercentage)+"%";
            DoProgressChangedEvent(statustext,e.ProgressPercentage,100);
            
            base.OnProgressChanged(e);
        }
        protected override void OnRunWorkerCompleted(System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Guid is cleared before any handler runs, whatever the outcome.
            this.Guid = "";
            // A cancel request or a cleared stop flag takes precedence over an error. Steps that
            // fail by returning false have already raised OnError and leave both of these false,
            // so they end in the OnCompleted branch. Exceptions thrown in a step are caught in
            // OnDoWork and reach OnError there.
            if (e.Cancelled || !bcontinue)
            {
                //没有完成的时候触发取消事件
                DoCancelEvent();
            }
            else if (e.Error != null)
            {
                DoErrorEvent(e.Error.Message);
            }
            else
            {
                DoCompletedEvent();
            }
            base.OnRunWorkerCompleted(e);
        }
        #endregion

        /// <summary>
        /// 当前步骤
        /// </summary>
        protected UploadStep _step;
        /// <summary>
        /// 当前步骤
        /// </summary>
        public UploadStep Step { get { return _step; } }
        /// <summary>
        /// 是否压缩上传文件
        /// </summary>
        public bool CompressFile;
        public int RetryTimes;
        /// <summary>
        /// 打包导入文件名(若为空，系统自动命名)
        /// </summary>
        public string RemoteFileName;
        /// <summary>
        /// 指定要导入哪些列
        /// </summary>
        protected string _includecols;
        /// <summary>
        /// 指定要导入哪些列,如果使用预定义方式，必须全部添加于ColDefines中
        /// </summary>
        public string IncludeCols { get { return _includecols; }
            set {
                _includecols = value;
                // Each listed name marks its definition for import. Names not listed keep their
                // current flag, and the import order stays the definition order, not the order in
                // this string. An unknown name throws only while CheckColsTitle is true, so that
                // flag must be set first to relax the check.
                string[] cols = _includecols.Split(',');
                // Empty names, such as the one after a trailing comma, are skipped.
                for (int i = 0; i < cols.Length; i++) {
                    if (string.IsNullOrEmpty(cols[i])) continue;
                    if (ColDefines[cols[i]] != null)
                        ColDefines[cols[i]].IsImportCol = true;
                    else if (CheckColsTitle)
                    {
                        throw new Exception("列定义不一致，请与管理员联系！");
                    }
                }
            } }
        /// <summary>
        /// 列定义
        /// </summary>
        public ColDefineList ColDefines;
        /// <summary>
        /// 是否检查列集合，如果为ture,上传文件列名必须和定义的一样
        /// </summary>
        public bool CheckColsTitle ;
        /// <summary>
        /// 每次逻辑数据
        /// </summary>
        public int RecordCount { get { return _recordlist.Count; } }
        /// <summary>
        /// 获取数据行
        /// </summary>
        /// <param name="index">下标从0开始</param>
        /// <returns></returns>
        public string[] GetRecordItem(int index) {
            // Index 0 is the header row; out-of-range indexes give null.
            return (index >= 0 && index < _recordlist.Count) ? (string[])_recordlist[index] : null; 
        }
        /// <summary>
        /// 每次正确行数
        /// </summary>
        public int RightCount { get { return _rightlist.Count; } }
        /// <summary>
        /// 获取正确数据行
        /// </summary>
        /// <param name="index">下标从0开始</param>
        /// <returns></returns>
        public string[] GetRightItem(int index) {
            return (index >= 0 && index < _rightlist.Count) ? (string[])_rightlist[index] : null; 
        }
        /// <summary>
        /// 每次错误行数
        /// </summary>
        public int ErrorCount { get { return _errorlist.Count; } }
        /// <summary>
        /// 实际导入行
        /// </summary>
        public int RealImportCount { get { return _realimportcount; } }
        /// <summary>
        /// 获取错误数据行
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public string[] GetErrorItem(int index) { 
            // Each error row starts with its message and row number, followed by the raw cells.
            return (index >= 0 && index < _errorlist.Count) ? (string[])_errorlist[index] : null; 
        }
        /// <summary>
        /// 最大允许错误数的方式触发
        /// < 0:错误行超过允许值将触发停止上传事件
        /// = 0:只要有一行错误，立即触发停止上传事件
        /// > 0:超过该值，停止下传
        /// </summary>
        public int CancelErrors;
        /// <summary>
        /// 最后一次错误信息
        /// </summary>
        protected string _errmsg;
        /// <summary>
        /// 错误总数
        /// </summary>
        protected int _errnums;
        /// <summary>
        /// 实际导入数
        /// </summary>
        protected int _realimportcount;
        #endregion
        #region 子程序
        /// <summary>
        /// 判断取消请求
        /// </summary>
        /// <returns></returns>
        protected bool IsCanceled()
        {
            // Loops call this once per row, so OnCancel is raised on every call while
            // WaitCancellationPending stays set; the value returned is CancellationPending.
            if (this.WaitCancellationPending)
                DoCancelEvent();

            return CancellationPending;
        }

        /// <summary>
        /// 是用户请求终止
        /// </summary>
        public bool IsCanceledByEventHandler {
            // True after a handler or column check has cleared the stop flag.
            get { return !bcontinue; }
        }
        /// <summary>
        /// 初始化
        /// </summary>
        /// <returns></returns>
        protected virtual bool InitUploader()
        {
            // Every run starts with a clear stop flag, empty row lists and no errors, so the
            // uploader can run again.
            bcontinue = true;
            _recordlist.Clear();
            _rightlist.Clear();
            _errorlist.Clear();
            _errnums = 0;
            // Reports step 1 of 10.
            DoProgressChangedEvent("正在初始化...", 1, 10);
            // The server check comes after the reset, so a failed check still leaves empty lists.
            if (this.ServiceIsReadyOK == false)
            {
                _errmsg = "服务器无法连接!";
                DoErrorEvent(_errmsg);
                return false;
            }
            return true;
        }
        /// <summary>
        /// 加载上传文件到内存
        /// </summary>
        /// <returns></returns>
        protected virtual bool LoadFile()
        {
            // A handler can replace LocalFilePath or clear the stop flag before anything is read.
            if (OnBeginLoadFile != null)
                OnBeginLoadFile(this, ref this.LocalFilePath, ref this.bcontinue);

            if (bcontinue == false) return false;
            if (string.IsNullOrEmpty(LocalFilePath))
            {
                _errmsg = "未指定上传文件!";
                DoErrorEvent(_errmsg);
                return false;
            }


            if (!File.Exists(LocalFilePath))
            {
                _errmsg = string.Format("文件不存在:{0}", LocalFilePath);
                DoErrorEvent(_errmsg);
                return false;
            }
            // LocalFileName is kept for MakePackage, which puts it in the default remote name.
            this.LocalFileName = Path.GetFileName(LocalFilePath);
            FileInfo fileinfo = new FileInfo(LocalFilePath);
            try
            {
                // Only .CSV, .XLS and .XLSX, in any letter case, are read; every other extension
                // is reported as unsupported.
                switch (fileinfo.Extension.ToUpper())
                {
                    case ".CSV":
                        DoProgressChangedEvent("正在加载CSV文件...", 2, 10);
                        try
                        {
                            // Each row from xiaoraoread.getrow is stored as it comes, with no
                            // width adjustment.
                            xiaoraoread cvscls = new xiaoraoread(LocalFilePath);
                            for (int i = 0; i < cvscls.RowCount && !IsCanceled(); i++)
                            {
                                string[] cols = cvscls.getrow(i);

                                _recordlist.Add(cols);
                            }
                        }
                        catch
                        {
                            _errmsg = "读取文件内容出错，请确认文件格式是否正确！";
                            DoErrorEvent(_errmsg);
                            return false;
                        }
                        break;
                    case ".XLS":
                        DoProgressChangedEvent("正在加载Excel文件...", 2, 10);
                        try
                        {
                            DOExcel.Excel.Workbook book = new DOExcel.Excel.Workbook(LocalFilePath);
                            // Only the first sheet is read.
                            DOExcel.Excel.Worksheet sheet = book.Sheets[0]; //只读取第一页

                            for (uint r = (uint)sheet.Rows.MinRow; r <= sheet.Rows.MaxRow && !IsCanceled(); r++)
                            {
                                
                                // Rows missing from the sheet are skipped, so positions in
                                // _recordlist need not match sheet row numbers.
                                DOExcel.Excel.Row row = sheet.Rows[(ushort)r];

                                if (row != null)
                                {
                                    // The array is sized by the row's own last column so that cell
                                    // c lands at index c; cells before MinCol and empty cells stay
                                    // null, and rows may differ in length.
                                    string[] cols = new string[row.Cells.MaxCol + 1];
                                    for (uint c = row.Cells.MinCol; c <= row.Cells.MaxCol; c++)
                                    {
                                        DOExcel.Excel.Cell cel = row.Cells[(byte)c];
                                        if (cel != null)
                                            cols[c] = cel.FormattedValue();
                                    }
                                    _recordlist.Add(cols);
                                }
                            }
                        }
                        catch
                        {
                            _errmsg = "读取文件内容出错，请确认文件格式是否正确！";
                            DoErrorEvent(_errmsg);
                            return false;
                        }
                        break;
                    case ".XLSX":
                        DoProgressChangedEvent("正在加载Excel2007文件...", 2, 10);
                        try
                        {
                            IWorkbook book = new DOExcel.Excel2007.Workbook(LocalFilePath);
                            IWorksheet sheet = book.Worksheets.GetWorksheetByIndex(0); //只读取第一页

                            for (uint r = sheet.FirstRow; r <= sheet.LastRow && !IsCanceled(); r++)
                            {
                                IRow row = sheet.Rows.GetRow(r);

                                if (row != null)
                                {
                                    // Unlike the XLS path, every row gets the sheet's full width,
                                    // so all rows have LastCol + 1 cells; cells before FirstCol
                                    // and empty cells stay null.
                                    string[] cols = new string[sheet.LastCol + 1];
                                    for (uint c = sheet.FirstCol; c <= sheet.LastCol; c++)
                                    {
                                        ICell cel = row.GetCell(c);
                                        if (cel != null)
                                            cols[c] = cel.GetFormattedValue();
                                    }
                                    _recordlist.Add(cols);
                                }
                            }
                        }
                        catch
                        {
                            _errmsg = "读取文件内容出错，请确认文件格式是否正确！";
                            DoErrorEvent(_errmsg);
                            return false;
                        }
                        break;
                    default:
                        _errmsg = "不支持 " + fileinfo.Extension.ToUpper() + "格式的文件！";
                        DoErrorEvent(_errmsg);
                        return false;
                }
            }
            catch
            {
                // Catches failures outside the per-format reads, such as reading the extension.
                _errmsg = "读取文件出错！";
                DoErrorEvent(_errmsg);
                return false;
            }
            // A header plus at least one data row is required: a file with only its header line
            // gives Count 1 and fails here.
            if (this._recordlist.Count < 2) { 
                _errmsg = "源文件中未发现数据！";
                DoErrorEvent(_errmsg);
                return false;
            }
            if (CheckColsTitle == true) {
                // The first record is the header; with CheckColsTitle false any header is
                // accepted.
                if (ColDefines.CheckColDefine((string[])_recordlist[0]) == false)
                {
                    _errmsg = "列名错误，请检查导入的文件！\r\n正确的列名为：" + ColDefines.GetImportCols();
                    DoErrorEvent(_errmsg);
                    return false;
                }
            }
            if (IsCanceled()) return false;

            // The handler gets the header and the number of data rows, Count - 1, and may stop the
            // run.
            if (OnEndLoadFile != null)
                OnEndLoadFile(this, (string[])_recordlist[0], this._recordlist.Count - 1, ref bcontinue);
                
            if(bcontinue==false)
                return false;

            return true;
        }
        /// <summary>
        /// 检查行数据
        /// </summary>
        /// <param name="rows">要检查的行数据</param>
        /// <param name="rightrow">检查正确后的行数据</param>
        /// <param name="errmsg">错误信息</param>
        /// <returns></returns>
        protected virtual bool CheckRowData(string[] rows, ref string[] rightrow,ref string errmsg) {
            // Hook for derived classes, called for every data row after the definition checks.
            // rows holds the raw cells and rightrow the filtered row from ColDefines.CreateRow,
            // which an override may edit or replace. Returning false marks the row as an error;
            // this base version accepts all rows.
            return true;
        }
        /// <summary>
        /// 检查数据
        /// </summary>
        /// <returns></returns>
        protected virtual bool CheckData()
        {
            string[] rows;
            string[] rightrow = null;
            bool bOk = true;
            string errmsg = "";
                      
            //检查数据是否存在？
            DoProgressChangedEvent("正在检查并整理数据...", 3, 10);
            try
            {
                //从第二行开始检查
                for (int i = 1; i < _recordlist.Count && !IsCanceled(); i++)
                {
                    // For each row, the definition checks run first, taking the shared stop flag.
                    // CreateRow then builds the filtered row. The virtual CheckRowData runs next
                    // as the left operand of &&, so it is called even after a definition failure.
                    // OnCheckRow has the last word on the row, its verdict and the stop flag.
                    errmsg = "";

                    //当前行数据
                    rows = (string[])_recordlist[i];
                    // A blank CSV line is read back as a null row and skipped.
                    if (rows == null) continue;

                    //检查是否符合定义，不符合定义的直接放入错误列
                    bOk = ColDefines.CheckRowData(rows, ref errmsg,ref bcontinue);

                    //创建空行
                    rightrow = ColDefines.CreateRow(rows);

                    //根据条件检查，rightrow对象做了过滤处理；不符合定义的行仍是错误行
                    bOk = CheckRowData(rows, ref rightrow, ref errmsg) && bOk;

                    if (OnCheckRow != null)
                        OnCheckRow(this, rows, ref rightrow, ref bOk, ref errmsg, ref bcontinue);

                    if (!bOk)
                    {
                        string[] errrows = new string[rows.Length + 1];
                        // The label uses i + 1, so record index 1, the first row after the header,
                        // is numbered 2; a bad row ["a","b"] at index 3 is stored as its labelled
                        // message followed by "a" and "b".
                        errrows[0] = "第" + Convert.ToString(i + 1) + "行 " + errmsg;
                        Array.Copy(rows, 0, errrows, 1, rows.Length);
                        
                        _errorlist.Add(errrows);//插入错误行
                        _errnums++;//错误数加一

                        // With CancelErrors 2, the third bad row raises OnCancel and ends the
                        // check; the stop flag is left true here.
                        if (CancelErrors > 0 && _errnums > CancelErrors) {
                            DoCancelEvent();//满足错误数，立即触发事件
                            return false;
                        }
                    }
                    else
                    {
                        // A handler that sets rightrow to null or empty drops the row from both
                        // lists; otherwise a copy of the array is stored.
                        if(rightrow!=null && rightrow.Length>0)
                            _rightlist.Add(rightrow.Clone());//插入正确行
                    }
                    // The flag is checked after the row is filed, so the row that cleared it has
                    // already been counted.
                    if(bcontinue==false)
                        return false;
                }
                
                if (IsCanceled()) return false;

                // A pass that accepted no row fails the run, even if no error limit was reached.
                if (RightCount == 0) {
                    _errmsg = "文件不包含正确的数据，请检查！";
                    DoErrorEvent(_errmsg);
                    return false;
                }
            }
            catch
            {
                // Any exception during the checks, from a column check or an override for example,
                // is reported with this column-order message.
                _errmsg = "文件格式错误，请检查数据列顺序是否一致！";
                DoErrorEvent(_errmsg);
                return false;
            }

            return true;
        }
        /// <summary>
        /// 将处理后的正确数据转为CSV格式数据
        /// </summary>
        /// <returns></returns>
        protected virtual bool MakePackage(){
            string fileName = ""; ;
            string zipFileName = "";
            string[] rows;

            // A handler may set RemoteFileName or clear the stop flag.
            if (OnBeginUploadFile != null)
                OnBeginUploadFile(this,ref RemoteFileName, ref bcontinue);

            if (bcontinue == false)
                return false;

            // The default name is the current local time as fourteen digits, year through second,
            // followed by the local file name with its extension.
            if (string.IsNullOrEmpty(RemoteFileName))
                RemoteFileName = string.Format("{0:D4}{1:D2}{2:D2}{3:D2}{4:D2}{5:D2}{6}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second,LocalFileName);
            

            FileInfo fileinfo = new FileInfo(RemoteFileName);
            // The temp CSV takes the remote name's file part with its last extension replaced, so
            // RemoteFileName "stock.xls" gives "stock.CSV" under Path.GetTempPath(); an existing
            // file of that name is overwritten.
            fileName = System.IO.Path.GetTempPath() + fileinfo.Name.Remove(fileinfo.Name.LastIndexOf(".")) + ".CSV";

            // The writer is created outside the try, so a failure to open it propagates to the
            // catch in OnDoWork.
            StreamWriter sw = new StreamWriter(fileName, false, System.Text.Encoding.GetEncoding("GB2312"));
            // Rows are gathered in memory and written in one call. The header line written next
            // lists every defined column, import or not, without quotes, matching the width of
            // rows built by CreateRow.
            StringBuilder sb = new StringBuilder();

            //列集合
            sw.WriteLine(ColDefines.GetAllCols());

            DoProgressChangedEvent("正在打包数据文件...",4,10);

            try
            {
                int index = 0;
                // Only accepted rows are packaged.
                foreach (string[] rowdata in _rightlist)
                {
                    foreach (string rowvalue in rowdata)
                    {
                        // Each value is quoted, with its own quotes doubled, and followed by a
                        // comma, so every line ends with a trailing comma.
                        sb.Append("\"").Append(ImportHelper.CsvValue(rowvalue)).Append("\",");
                    }
                    sb.AppendLine();
                    index++;
                }
                
                sw.Write(sb.ToString());
            }
            catch
            {
                _errmsg = "打包数据文件出错！";
                DoErrorEvent(_errmsg);
                return false;
            }
            finally
            {
                // The writer is closed on success and failure alike.
                sw.Close();
            }
            // From here on, LocalFilePath names the packaged CSV, not the user's file.
            LocalFilePath = fileName;

            if(IsCanceled())
                return false;


            if (CompressFile)
            {
                // Both names get their last extension replaced by .ZIP, so "stock.CSV" becomes
                // "stock.ZIP".
                RemoteFileName = RemoteFileName.Remove(RemoteFileName.LastIndexOf(".")) + ".ZIP";
                zipFileName = fileName.Remove(fileName.LastIndexOf(".")) + ".ZIP";

                try
                {
                    DoProgressChangedEvent("正在压缩文件...",5,10);
                    MTOM_Library.ZipLib.CompressFile(fileName, zipFileName);
                    // LocalFilePath moves to the ZIP only after compression succeeds.
                    LocalFilePath = zipFileName;
                }
                catch
                {
                    _errmsg = "压缩数据文件出错！";
                    DoErrorEvent(_errmsg);
                    return false;
                }
            }

            if(IsCanceled())
                return false;

            return true;
        }
        /// <summary>
        /// 上传为远程文件
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        protected virtual bool UploadFile(System.ComponentModel.DoWorkEventArgs e)
        {
            // The base class's own work routine is called here, after MakePackage has pointed
            // LocalFilePath and RemoteFileName at the package.
            base.OnDoWork(e);
            if (IsCanceled()) return false;

            if (OnEndUploadFile != null)
                OnEndUploadFile(this);

            return true;
        }
        /// <summary>
        /// 导入数据
        /// </summary>
        /// <returns></returns>
        protected virtual bool ImportData()
        {
            // Reports step 9 of 10. The base version imports nothing and succeeds, so derived
            // classes do the import by overriding it.
            DoProgressChangedEvent("正在导入数据...", 9, 10);
            return true;
        }
        #endregion
        /// <summary>
        /// 上传模块，禁止重写
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDoWork(System.ComponentModel.DoWorkEventArgs e)
        {
            // Runs once, because the loop body ends in break; this lets any failing step leave
            // with break and skip the rest.
            for (; ; )
            {
                try
                {
                    _step = UploadStep.US_INIT;
                    if (IsCanceled() || InitUploader() == false)
                        break;

                    _step = UploadStep.US_LOADFILE;
                    if (IsCanceled() || LoadFile() == false)
                        break;

                    _step = UploadStep.US_CHECKROW;
                    if (IsCanceled() || CheckData() == false)
                        break;

                    _step = UploadStep.US_UPLOADFILE;
                    // US_UPLOADFILE stays set for UploadFile as well, so errors during the
                    // transfer report that step.
                    if (IsCanceled() || MakePackage() == false)
                        break;

                    //上传可以自己写
                    if (IsCanceled() || UploadFile(e) == false)
                        break;

                    _step = UploadStep.US_IMPORT;
                    if (IsCanceled() || ImportData() == false)
                        break;
                }
                catch (Exception ex)
                {
                    // Exceptions from any step are reported with the step that was running and do
                    // not reach e.Error.
                    _errmsg = ex.Message;
                    DoErrorEvent(_errmsg);
                }
                break;
            }
            // e.Cancel follows only a real cancel request; OnRunWorkerCompleted recognises a run
            // stopped by the flag through bcontinue.
            e.Cancel = CancellationPending;
        }
        #region 变量声明
        #endregion
    }
}
