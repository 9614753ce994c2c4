/*
 * Version 1 command 203020, the server sending offline messages as the last part; 203021 is used
 * while more parts follow, and both only return constants.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands.V1
{
    class Cmd203020 : IStockManagerCommand
    {
        #region IStockManagerCommand 成员

        public int Code
        {
            get { return 203020; }
        }

        public string Name
        {
            get { return "Send_Off_Msg_Finish"; }
        }

        public int Version
        {
            get { return 1; }
        }

        public string Description
        {
            get { return "服务器端发送离线留言(结束)"; }
        }

        #endregion
    }
}
