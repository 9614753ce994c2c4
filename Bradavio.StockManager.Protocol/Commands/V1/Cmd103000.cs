/*
 * Version 1 command 103000, by which a client asks the server to forward a message;
 * CommandFactory.CreateCommand(103000, 1) builds this class name and instantiates it by
 * reflection.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands.V1
{
    class Cmd103000 : IStockManagerCommand
    {
        #region IStockManagerCommand 成员

        public int Code
        {
            get { return 103000; }
        }

        public string Name
        {
            get { return "Send_Msg"; }
        }

        public int Version
        {
            get { return 1; }
        }

        public string Description
        {
            get { return "客户端请求转发消息"; }
        }

        #endregion
    }
}
