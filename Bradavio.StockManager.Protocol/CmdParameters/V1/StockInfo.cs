using System;
using System.Xml.Serialization;

namespace Bradavio.StockManager.Protocol.CmdParameters.V1
{
    /// <summary>
    /// One stock row. The prices and quantity are decimals here, unlike the text quote price in
    /// QuotePriceInfo.
    /// </summary>
    [Serializable]
    [XmlRoot("StockInfo")]
    public class StockInfo : Parameter
    {
        /// <summary>
        /// 型号
        /// </summary>
        public string PModel;
        /// <summary>
        /// Set alongside CompanyCode. Both identify the owning company.
        /// </summary>
        public int CompanyID;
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
        /// 成本
        /// </summary>
        public decimal PCostPrice;
        /// <summary>
        /// 现价
        /// </summary>
        public decimal PPrice;
        /// <summary>
        /// 货位
        /// </summary>
        public string StoreLocation;
        /// <summary>
        /// 备注
        /// </summary>
        public string PMemo;
        public string CompanyCode;
        public int AddUserID;
        /// <summary>
        /// 库存描述
        /// </summary>
        public string Description;
        /// <summary>
        /// 封装
        /// </summary>
        public string Packaging;
        public string Marking;
        /// <summary>
        /// 单位
        /// </summary>
        public string PUnit;
        /// <summary>
        /// 1表示库存，2表示代售1，3表示代售2
        /// </summary>
        public short StockType;
    }
}
