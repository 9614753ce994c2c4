/*
 * Version 1 command 403003: the server could not forward a message because the receiver has
 * blacklisted the sender; its properties return constants, and CreateCommand(403003, 1) finds it.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands.V1
{
    class Cmd403003 : IStockManagerCommand
    {
        #region IStockManagerCommand 成员

        public int Code
        {
            get { return 403003; }
        }

        public string Name
        {
            get { return "BlackList_Exists_OffMsg"; }
        }

        public int Version
        {
            get { return 1; }
        }

        public string Description
        {
            get { return "服务器端转发不成功，被对方列入黑名单"; }
        }

        #endregion
    }
}
