/*
 * Version 1 command 206010, confirming a successful heartbeat; the class holds no state, and
 * CommandFactory finds it by building the name Cmd206010 in namespace V1.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands.V1
{
    class Cmd206010 : IStockManagerCommand
    {
        #region IStockManagerCommand 成员

        public int Code
        {
            get { return 206010; }
        }

        public string Name
        {
            get { return "Keep_Alive_Succ"; }
        }

        public int Version
        {
            get { return 1; }
        }

        public string Description
        {
            get { return "保持心跳成功"; }
        }

        #endregion
    }
}
