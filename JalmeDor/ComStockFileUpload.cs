/*
 * Configures a FileUploader for a stock list. The constructor registers thirteen column headers
 * and turns on CompressFile. CheckRowData validates a row of cells, and ImportData asks
 * WebService.ImportIC to load the uploaded file. Both the remote file name and the import call use
 * RndStr, so RndStr and LocalFileName must be set before ImportData runs. If either is empty, the
 * name sent is empty.
 */
using System;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.ComponentModel;

namespace JalmeDor
{
    /// <summary>
    /// 客户库存
    /// </summary>
    public class ComStockFileUpload : FileUploader
    {
        /// <summary>
        /// Each header string here is also the key that CheckRowData looks up. A header renamed in
        /// one place must be renamed in the other, or its check will not find the column.
        /// </summary>
        public ComStockFileUpload()
        {
            ColDefines.Add("*型号", true);
            ColDefines.Add("数量", false);
            ColDefines.Add("*品牌", false);
            ColDefines.Add("*封装", false);
            ColDefines.Add("*年份", false);
            ColDefines.Add("进价", false);
            ColDefines.Add("定价", false);
            ColDefines.Add("包装", false);
            ColDefines.Add("*位置", false);
            ColDefines.Add("Marking", false);
            ColDefines.Add("描述", false);
            ColDefines.Add("备注", false);
            ColDefines.Add("供应商编码", false);

            // Every instance starts with CompressFile on, whichever constructor is used, because
            // the other constructor chains to this one.
            CompressFile = true;
        }

        /// <summary>
        /// this() runs first, so all thirteen columns are registered before IncludeCols is
        /// assigned.
        /// </summary>
        public ComStockFileUpload(string includecols)
            : this()
        {
            IncludeCols = includecols;
        }

        protected override void OnDoUploadFileCompleted(DoWorkEventArgs e)
        {
            base.OnDoUploadFileCompleted(e);
        }

        /// <summary>
        /// Runs the base import step, then has WebService.ImportIC load the file with stock type 1
        /// and the same RndStr used in the remote name. Only a positive count in _realimportcount
        /// means success, so a file that imports zero rows returns false without an error event.
        /// </summary>
        protected override bool ImportData()
        {
            base.ImportData();


            try
            {
                _realimportcount = (int)WebService.ImportIC(GetRemoteFileName(), 1, RndStr);
                return _realimportcount > 0;
            }
            catch (Exception ex)
            {
                // Any exception from the service call is formatted into _errmsg, raised through
                // DoErrorEvent and turned into a false result.
                _errmsg = string.Format("导入数据出错！{0}", ex.Message);
                DoErrorEvent(_errmsg);
                return false;
            }
        }

        /// <summary>
        /// Joins RndStr, an underscore and LocalFileName. For example, RndStr "R1" with "stock.xls"
        /// gives "R1_stock.xls", while an empty part on either side gives "".
        /// </summary>
        protected override string GetRemoteFileName()
        {
            if (RndStr != "" && LocalFileName != "")
            {
                return RndStr + "_" + LocalFileName;
            }
            else
                return "";
        }

        /// <summary>
        /// Each column is checked only when its definition exists and IsImportCol is set; its Index
        /// then points into rightrow. Each failure appends a space-terminated message, so a blank
        /// model plus a non-numeric price collects both messages and returns false.
        /// </summary>
        protected override bool CheckRowData(string[] rows, ref string[] rightrow, ref string errmsg)
        {
            bool result = true;
            int index = -1;
            string columnName = "";
            ColDefine cd = null;

            try
            {
                columnName = "*型号";
                index = -1;
                cd = ColDefines[columnName];
                if (cd != null && cd.IsImportCol)//列是否需要导入
                    index = cd.Index;

                // A null, empty or whitespace-only cell fails. The same test repeats below for
                // brand, package, year and location.
                if (index > -1 && (string.IsNullOrEmpty(rightrow[index]) || rightrow[index].Trim() == ""))
                {
                    result = false;
                    errmsg += "型号不能为空 ";
                }

                columnName = "*品牌";
                index = -1;
                cd = ColDefines[columnName];
                if (cd != null && cd.IsImportCol)//列是否需要导入
                    index = cd.Index;

                if (index > -1 && (string.IsNullOrEmpty(rightrow[index]) || rightrow[index].Trim() == ""))
                {
                    result = false;
                    errmsg += "品牌不能为空 ";
                }

                columnName = "*封装";
                index = -1;
                cd = ColDefines[columnName];
                if (cd != null && cd.IsImportCol)//列是否需要导入
                    index = cd.Index;


                if (index > -1 && (string.IsNullOrEmpty(rightrow[index]) || rightrow[index].Trim() == ""))
                {
                    result = false;
                    errmsg += "封装不能为空 ";
                }

                columnName = "*年份";
                index = -1;
                cd = ColDefines[columnName];
                if (cd != null && cd.IsImportCol)//列是否需要导入
                    index = cd.Index;

                if (index > -1 && (string.IsNullOrEmpty(rightrow[index]) || rightrow[index].Trim() == ""))
                {
                    result = false;
                    errmsg += "年份不能为空 ";
                }

                columnName = "*位置";
                index = -1;
                cd = ColDefines[columnName];
                if (cd != null && cd.IsImportCol)//列是否需要导入
                    index = cd.Index;

                if (index > -1 && (string.IsNullOrEmpty(rightrow[index]) || rightrow[index].Trim() == ""))
                {
                    result = false;
                    errmsg += "位置不能为空 ";
                }

                columnName = "数量";
                index = -1;
                cd = ColDefines[columnName];
                if (cd != null && cd.IsImportCol)//列是否需要导入
                    index = cd.Index;

                // A null or empty numeric cell becomes "0" in rightrow with no error, and the
                // caller sees the change because the array is shared. Any other value that
                // ImportHelper.IsNum rejects fails.
                if (index > -1 && !ImportHelper.IsNum(rightrow[index]))
                {
                    if (string.IsNullOrEmpty(rightrow[index]))
                    {
                        rightrow[index] = "0";
                    }
                    else
                    {
                        result = false;
                        errmsg += "数量必须为数字 ";
                    }
                }

                columnName = "进价";
                index = -1;
                cd = ColDefines[columnName];
                if (cd != null && cd.IsImportCol)//列是否需要导入
                    index = cd.Index;

                if (index > -1 && !ImportHelper.IsNum(rightrow[index]))
                {
                    if (string.IsNullOrEmpty(rightrow[index]))
                    {
                        rightrow[index] = "0";
                    }
                    else
                    {
                        result = false;
                        errmsg += "进价必须为数字 ";
                    }

                }

                columnName = "定价";
                index = -1;
                cd = ColDefines[columnName];
                if (cd != null && cd.IsImportCol)//列是否需要导入
                    index = cd.Index;

                if (index > -1 && !ImportHelper.IsNum(rightrow[index]))
                {
                    if (string.IsNullOrEmpty(rightrow[index]))
                    {
                        rightrow[index] = "0";
                    }
                    else
                    {
                        result = false;
                        errmsg += "定价必须为数字 ";
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception, such as an Index past the end of rightrow, replaces all messages
                // gathered so far with its own text and returns the result as it stood.
                errmsg = ex.Message;
                return result;
            }
            return result;
        }
    }


}
