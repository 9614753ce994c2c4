/*
 * Payload for requesting the login verification random string, carrying the user name and the
 * company serial number as XML.
 */
using System;
using System.Xml.Serialization;

namespace Bradavio.StockManager.Protocol.CmdParameters.V1
{
    [Serializable]
    [XmlRoot("CmdParameter")]
    public class RndStrReqParameter : Parameter
    {
        /// <summary>
        /// 用户名称
        /// </summary>
        public string UserName;
        /// <summary>
        /// 公司序列号
        /// </summary>
        public string SerialNumber;
    }
}
