/*
 * Configures a FileUploader for stock import. The constructor registers thirteen column headers,
 * and CheckRowData checks the model column and three numeric columns of a row. ImportData passes
 * the remote name, StockType and RndStr to WebService.ImportIC. The remote name is built from this
 * class's own public RndStr field and LocalFileName, so RndStr must be set before ImportData.
 * Setting increcord copies twelve column settings from a Ticrecord into private flags.
 */
using System;
using System.ComponentModel;

namespace JalmeDor
{
    /// <summary>
    /// 库存导入
    /// </summary>
    public class ICFileUploader : FileUploader
    {
        /// <summary>
        /// Write-only: copies twelve settings from the Ticrecord into the matching flags below, for
        /// example ICPModel to icModel and ICPmemo to Icmemo. A null value throws
        /// NullReferenceException on the first read.
        /// </summary>
        public Ticrecord increcord
        {
            set
            {
                icModel = value.ICPModel;
                icProductor = value.ICPProductor;
                icPackage = value.ICPPackage;
                icYear = value.ICPProductDate;
                icCount = value.ICPQuantity;
                icInprice = value.ICPCostPrice;
                icOutprice = value.ICPPrice;
                icDiscript = value.ICDescription;
                icCase = value.ICPackaging;
                icLocation = value.ICStoreLocation;
                icMark = value.ICMarking;
                Icmemo = value.ICPmemo;
            }
        }

        #region 字段定义

        /// <summary>
        /// The model flag starts true and all the others start false until increcord is set.
        /// </summary>
        private bool icModel = true;
        private bool icProductor = false;
        private bool icPackage = false;
        private bool icYear = false;
        private bool icCount = false;
        private bool icInprice = false;
        private bool icOutprice = false;
        private bool icDiscript = false;
        private bool icCase = false;
        private bool icLocation = false;
        private bool icMark = false;
        private bool Icmemo = false;
        public string RndStr = "";
        /// <summary>
        /// Sent to ImportIC as the stock type; it stays 1 unless a caller changes it.
        /// </summary>
        public int StockType = 1;
        public string CompanyCode = "";
        #endregion

        public ICFileUploader()
        {
            ColDefines.Add("型号*", true);
            ColDefines.Add("品牌", true);
            ColDefines.Add("年份", true);
            ColDefines.Add("封装", true);
            ColDefines.Add("数量", true);
            ColDefines.Add("进价", true);
            ColDefines.Add("定价", true);
            ColDefines.Add("包装", true);
            ColDefines.Add("描述", true);
            ColDefines.Add("备注", true);
            ColDefines.Add("位置", true);
            ColDefines.Add("Marking", true);
            ColDefines.Add("公司编码", true);
        }

        #region 重写分割类

        protected override void OnDoUploadFileCompleted(DoWorkEventArgs e)
        {
            base.OnDoUploadFileCompleted(e);
        }

        protected override bool ImportData()
        {
            base.ImportData();

            try
            {
                // Only a positive count from ImportIC counts as success, so zero imported rows
                // returns false without an error event.
                return WebService.ImportIC(GetRemoteFileName(), StockType, RndStr) > 0;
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
            if (RndStr != "" && LocalFileName != "")
            {
                return RndStr + "_" + LocalFileName;
            }
            else
                return "";
        }

        /// <summary>
        /// 字符集替换以防SQL注入
        /// </summary>
        private void Strfilter(ref string value, int _type, int _len)
        {
            // Trims the text, then acts on _type. Type 0 swaps ASCII quote and comma for their
            // full-width forms, and type 1 turns empty into "0". Type 2 also swaps the percent
            // sign and double quote and removes tabs, and type 3 turns empty into "0.00". Any
            // other type only trims. A null value throws here.
            string tmpvalue = value.Trim();
            switch (_type)
            {
                case 0:
                    tmpvalue = tmpvalue.Trim().Replace("'", "’");
                    tmpvalue = tmpvalue.Trim().Replace(",", "，");
                    break;
                case 1:
                    tmpvalue = tmpvalue == "" ? "0" : tmpvalue;
                    break;
                case 2:
                    tmpvalue = tmpvalue.Trim().Replace("'", "’");
                    tmpvalue = tmpvalue.Trim().Replace(",", "，");
                    tmpvalue = tmpvalue.Trim().Replace("%", "％");
                    tmpvalue = tmpvalue.Trim().Replace("\"", "“");
                    tmpvalue = tmpvalue.Trim().Replace("\t", "");
                    break;
                case 3:
                    tmpvalue = (tmpvalue == "" ? "0.00" : tmpvalue);
                    break;
            }
            // Caps the length at _len: "abcdef" with _len 4 becomes "abcd", while text of length 4
            // or less is kept whole. A negative _len makes Substring throw.
            if (tmpvalue.Length < _len)
            {
                value = tmpvalue;
            }
            else
            {
                value = tmpvalue.Substring(0, _len);
            }
        }

        /// <summary>
        /// Blank or whitespace text is not a number. Otherwise Convert.ToDecimal decides under the
        /// current culture, so "12.5" passes and "abc" fails through a caught FormatException. A
        /// null value also lands in the catch and returns false.
        /// </summary>
        private bool isnum(string value)
        {
            try
            {
                if (value.Trim() == "") return false;
                Convert.ToDecimal(value);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Column positions come from ColDefines.ColIndex, and a negative index skips that check.
        /// Each failure appends a newline-terminated message, so a blank model plus quantity "abc"
        /// gives "型号不能为空\n数量必须为数字\n" and false.
        /// </summary>
        protected override bool CheckRowData(string[] rows, ref string[] rightrow, ref string errmsg)
        {
            bool result = true;
            int index = -1;
            string columnName = "";

            try
            {
                columnName = "型号*";
                index = ColDefines.ColIndex(columnName);
                if (index > -1 && (string.IsNullOrEmpty(rightrow[index]) || rightrow[index].Trim() == ""))
                {
                    result = false;
                    errmsg += "型号不能为空\n";
                }

                columnName = "数量";
                index = ColDefines.ColIndex(columnName);
                // Unlike ComStockFileUpload, a blank numeric cell is not defaulted to zero. isnum
                // rejects it, so quantity, cost and price must all be filled.
                if (index > -1 && !isnum(rightrow[index]))
                {
                    result = false;
                    errmsg += "数量必须为数字\n";
                }

                columnName = "进价";
                index = ColDefines.ColIndex(columnName);
                if (index > -1 && !isnum(rightrow[index]))
                {
                    result = false;
                    errmsg += "进价必须为数字\n";

                }

                columnName = "定价";
                index = ColDefines.ColIndex(columnName);
                if (index > -1 && !isnum(rightrow[index]))
                {
                    result = false;
                    errmsg += "定价必须为数字\n";
                }
            }
            catch (Exception ex)
            {
                // On an exception, the gathered messages are replaced by its text and the current
                // result is returned.
                errmsg = ex.Message;
                return result;
            }
            return result;
        }
        #endregion
    }
}
