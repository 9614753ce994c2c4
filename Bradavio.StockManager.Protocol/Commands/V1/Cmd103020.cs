/*
 * Constant descriptor of version 1 command 103020, the client's request for offline messages;
 * renaming the class would stop CommandFactory.CreateCommand(103020, 1) from finding it.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands.V1
{
    class Cmd103020 : IStockManagerCommand
    {
        #region IStockManagerCommand 成员

        public int Code
        {
            get { return 103020; }
        }

        public string Name
        {
            get { return "Get_Off_Msg"; }
        }

        public int Version
        {
            get { return 1; }
        }

        public string Description
        {
            get { return "客户端请求离线离言"; }
        }

        #endregion
    }
}
