/*
 * Version 1 command 403001: the server could not forward a message because offline messages exceed
 * the maximum allowed number; properties are constants, found by CommandFactory by name.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands.V1
{
    class Cmd403001 : IStockManagerCommand
    {
        #region IStockManagerCommand 成员

        public int Code
        {
            get { return 403001; }
        }

        public string Name
        {
            get { return "Too_Many_OffMsg"; }
        }

        public int Version
        {
            get { return 1; }
        }

        public string Description
        {
            get { return "服务器端转发不成功，离线留言超过最大允许数目"; }
        }

        #endregion
    }
}
