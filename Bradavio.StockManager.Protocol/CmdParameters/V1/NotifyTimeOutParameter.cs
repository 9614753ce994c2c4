/*
 * Payload holding the number of seconds left before a forced timeout exit, serialized through
 * Parameter.
 */
using System;
using System.Xml.Serialization;

namespace Bradavio.StockManager.Protocol.CmdParameters.V1
{
    [Serializable]
    [XmlRoot("CmdParameter")]
    public class NotifyTimeOutParameter : Parameter
    {
        /// <summary>
        /// 距离超时退出还有多少秒
        /// </summary>
        public int SecondsToTimeOut;
    }
}
