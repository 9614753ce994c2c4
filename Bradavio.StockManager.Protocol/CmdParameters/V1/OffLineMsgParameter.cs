/*
 * Payload carrying offline messages with sender and receiver names, in a list created empty at
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Bradavio.StockManager.Protocol.CmdParameters.V1
{
    [Serializable]
    [XmlRoot("CmdParameter")]
    public class OffLineMsgParameter : Parameter
    {
        public List<MessageParameterWithUserInfo> MsgList = new List<MessageParameterWithUserInfo>();
    }
}
