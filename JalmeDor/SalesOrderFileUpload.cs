/*
 * Configures a FileUploader for sales records. The constructor registers thirteen column headers,
 * and CheckRowData validates the date, customer, model and four numeric columns of a row.
 * ImportData sends the remote name, RndStr and the CompressFile flag to
 * WebService.ImportSalesOrder. RndStr and LocalFileName must both be non-empty before ImportData,
 * or the remote name sent is empty.
 */
using System;
using System.ComponentModel;
namespace JalmeDor
{
    /// <summary>
    /// 销售记录导入
    /// </summary>
    public class SalesOrderFileUpload : FileUploader
    {
        /// <summary>
        /// These header strings are also the keys CheckRowData looks up, so the customer and model
        /// keys must keep their trailing asterisk in both places.
        /// </summary>
        public SalesOrderFileUpload()
        {
            ColDefines.Add("日期", false);
            ColDefines.Add("客户*", true);
            ColDefines.Add("型号*", true);
            ColDefines.Add("品牌", false);
            ColDefines.Add("年份", false);
            ColDefines.Add("封装", false);
            ColDefines.Add("编码", false);
            ColDefines.Add("进价", false);
            ColDefines.Add("单价", false);
            ColDefines.Add("数量", false);
            ColDefines.Add("金额", false);
            ColDefines.Add("销售员", false);
            ColDefines.Add("备注", false);
        }

        /// <summary>
        /// this() runs first, so the columns exist before IncludeCols is assigned.
        /// </summary>
        public SalesOrderFileUpload(string includecols)
            : this()
        {
            IncludeCols = includecols;
        }

        protected override void OnDoUploadFileCompleted(DoWorkEventArgs e)
        {
            base.OnDoUploadFileCompleted(e);
        }

        protected override bool ImportData()
        {
            base.ImportData();

            try
            {
                // The CompressFile setting is forwarded along with the name. A zero count returns
                // false without raising an error event.
                _realimportcount = (int)WebService.ImportSalesOrder(GetRemoteFileName(), RndStr, CompressFile);
                return _realimportcount > 0;
            }
            catch (Exception ex)
            {
                _errmsg = string.Format("导入数据出错！{0}", ex.Message);
                DoErrorEvent(_errmsg);
                return false;
            }
        }

        protected override string GetRemoteFileName()
        {
            // For example, RndStr "R1" with LocalFileName "sales.xls" gives "R1_sales.xls".
            if (RndStr != "" && LocalFileName != "")
            {
                return RndStr + "_" + LocalFileName;
            }
            else
                return "";
        }

        /// <summary>
        /// Each check runs only when the column's definition exists and IsImportCol is set. A
        /// failure appends a space-terminated message, so several faults in one row accumulate in
        /// errmsg.
        /// </summary>
        protected override bool CheckRowData(string[] rows, ref string[] rightrow, ref string errmsg)
        {
            bool result = true;
            int index = -1;
            string columnName = "";
            ColDefine cd = null;

            try
            {
                columnName = "日期";
                index = -1;
                cd = ColDefines[columnName];
                if (cd != null && cd.IsImportCol)//列是否需要导入
                    index = cd.Index;

                // The date may be left empty; only non-empty text that ImportHelper.IsDatetime
                // rejects fails.
                if (index > -1 && !string.IsNullOrEmpty(rightrow[index]) && !ImportHelper.IsDatetime(rightrow[index]))
                {
                    result = false;
                    errmsg += "非法日期格式 ";
                }

                columnName = "客户*";
                index = -1;
                cd = ColDefines[columnName];
                if (cd != null && cd.IsImportCol)//列是否需要导入
                    index = cd.Index;

                if (index > -1 && (string.IsNullOrEmpty(rightrow[index]) || rightrow[index].Trim() == ""))
                {
                    result = false;
                    errmsg += "客户不能为空 ";
                }

                columnName = "型号*";
                index = -1;
                cd = ColDefines[columnName];
                if (cd != null && cd.IsImportCol)//列是否需要导入
                    index = cd.Index;


                if (index > -1 && (string.IsNullOrEmpty(rightrow[index]) || rightrow[index].Trim() == ""))
                {
                    result = false;
                    errmsg += "型号不能为空 ";
                }

                columnName = "数量";
                index = -1;
                cd = ColDefines[columnName];
                if (cd != null && cd.IsImportCol)//列是否需要导入
                    index = cd.Index;

                // There is no blank-to-zero default here: whatever ImportHelper.IsNum rejects
                // fails, for quantity, cost, unit price and amount alike.
                if (index > -1 && !ImportHelper.IsNum(rightrow[index]))
                {
                    result = false;
                    errmsg += "数量必须为数字 ";
                }

                columnName = "进价";
                index = -1;
                cd = ColDefines[columnName];
                if (cd != null && cd.IsImportCol)//列是否需要导入
                    index = cd.Index;

                if (index > -1 && !ImportHelper.IsNum(rightrow[index]))
                {
                    result = false;
                    errmsg += "进价必须为数字 ";
                }

                columnName = "单价";
                index = -1;
                cd = ColDefines[columnName];
                if (cd != null && cd.IsImportCol)//列是否需要导入
                    index = cd.Index;
                if (index > -1 && !ImportHelper.IsNum(rightrow[index]))
                {
                    result = false;
                    errmsg += "单价必须为数字 ";
                }

                columnName = "金额";
                index = -1;
                cd = ColDefines[columnName];
                if (cd != null && cd.IsImportCol)//列是否需要导入
                    index = cd.Index;
                if (index > -1 && !ImportHelper.IsNum(rightrow[index]))
                {
                    result = false;
                    errmsg += "金额必须为数字 ";
                }
            }
            catch (Exception ex)
            {
                // An exception, such as an Index past the end of rightrow, replaces the gathered
                // messages with its text and returns the result as it stood.
                errmsg = ex.Message;
                return result;
            }
            return result;
        }
    }
}
