/*
 * Version 1 command 203021, the server sending offline messages with further parts to follow, the
 * counterpart of 203020; all of its properties return constants.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands.V1
{
    class Cmd203021 : IStockManagerCommand
    {
        #region IStockManagerCommand 成员

        public int Code
        {
            get { return 203021; }
        }

        public string Name
        {
            get { return "Send_Off_Msg_Next"; }
        }

        public int Version
        {
            get { return 1; }
        }

        public string Description
        {
            get { return "服务器端发送离线留言(有后续)"; }
        }

        #endregion
    }
}
