using System;
using System.Xml.Serialization;

namespace Bradavio.StockManager.Protocol.CmdParameters.V1
{
    /// <summary>
    /// One quote row, carried in UploadQuotePriceParameter.Quotelist.
    /// </summary>
    [Serializable]
    [XmlRoot("QuotePriceInfo")]
    public class QuotePriceInfo : Parameter
    {
        /// <summary>
        /// Starts the strings empty, so the serializer writes empty elements instead of leaving
        /// them out. PExpectPrice is not set here and stays null.
        /// </summary>
        public QuotePriceInfo()
        {
            CustomerCode = "";
            Description = "";
            LinkPerson = "";
            PMemo = "";
            PModel = "";
            PPackage = "";
            PProductDate = "";
            PProductor = "";
            PQuantity = 0;
            // The quote price is text, so "0" means no price. PQuantity, by contrast, is a
            // decimal.
            PQuotePrice = "0";
            Tel = "";
        }

        #region "字段"
        /// <summary>
        /// 型号
        /// </summary>
        public string PModel;
        /// <summary>
        /// 生产厂
        /// </summary>
        public string PProductor;
        /// <summary>
        /// 生产日期
        /// </summary>
        public string PProductDate;
        /// <summary>
        /// 一包装
        /// </summary>
        public string PPackage;
        /// <summary>
        /// 数量
        /// </summary>
        public decimal PQuantity;
        /// <summary>
        /// 预报价
        /// </summary>
        public string PExpectPrice;
        /// <summary>
        /// 报价
        /// </summary>
        public string PQuotePrice;
        /// <summary>
        /// 备注
        /// </summary>
        public string PMemo;
        /// <summary>
        /// 客户编码
        /// </summary>
        public string CustomerCode;
        /// <summary>
        /// 联系人
        /// </summary>
        public string LinkPerson;
        /// <summary>
        /// 描述
        /// </summary>
        public string Description;
        /// <summary>
        /// 电话
        /// </summary>
        public string Tel;
        #endregion

    }
}
