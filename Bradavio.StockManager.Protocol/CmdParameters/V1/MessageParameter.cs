/*
 * Chat message payloads. MessageParameter carries sender and receiver IDs, send and forward times
 * and the text under the root CmdParameter. MessageParameterWithUserInfo adds user names for both
 * sides under its own root.
 */
using System;
using System.Xml.Serialization;

namespace Bradavio.StockManager.Protocol.CmdParameters.V1
{
    [Serializable]
    [XmlRoot("CmdParameter")]
    public class MessageParameter : Parameter
    {
        /// <summary>
        /// 发送方编号
        /// </summary>
        public int FromUserID;
        /// <summary>
        /// 接收方编号
        /// </summary>
        public int ToUserID;
        /// <summary>
        /// 发送消息时间
        /// </summary>
        public DateTime SendTime;
        /// <summary>
        /// 转发消息时间
        /// </summary>
        public DateTime TransTime;
        /// <summary>
        /// 消息内容
        /// </summary>
        public string Message;
    }

    [Serializable]
    [XmlRoot("MessageParameterWithUserInfo")]
    public class MessageParameterWithUserInfo : MessageParameter
    {
        /// <summary>
        /// User names and real names of both parties, sent alongside the inherited numeric IDs.
        /// </summary>
        public string SenderUserName;
        public string SenderRealName;
        public string ReceiverUserName;
        public string ReceiverRealName;
    }
}
