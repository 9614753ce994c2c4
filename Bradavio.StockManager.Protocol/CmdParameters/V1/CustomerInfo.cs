/*
 * Customer contact record sent as an XML command payload through the Parameter base, with the
 * element root CustomerInfo.
 */
using System;
using System.Xml.Serialization;

namespace Bradavio.StockManager.Protocol.CmdParameters.V1
{
    /// <summary>
    /// 客户信息
    /// </summary>
    [Serializable]
    [XmlRoot("CustomerInfo")]
    public class CustomerInfo:Parameter
    {
        /// <summary>
        /// Every string field starts empty and IsCustomer starts false. XmlSerializer leaves out
        /// null string fields, so a fresh record written as XML still carries each of these fields
        /// as an empty element.
        /// </summary>
        public CustomerInfo()
        {
            Address = "";
            CompanyName = "";
            Email = "";
            Fax = "";
            Memo = "";
            Pcode = "";
            Person = "";
            Postal = "";
            Postion = "";
            QQ = "";
            Tel = "";
            Mobile = "";
            Weburl = "";
            IsCustomer = false;
        }


        public string Pcode;
        public string CompanyName;
        public string Person;
        public string Postion;
        public string Tel;
        public string Mobile;
        public string Fax;
        public string QQ;
        public string Email;
        public string Address;
        public string Memo;
        public string Postal;
        public string Weburl;
        public bool  IsCustomer;
    }
}
