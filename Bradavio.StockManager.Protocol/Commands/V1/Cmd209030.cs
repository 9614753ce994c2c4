/*
 * Version 1 command 209030, a message reminder; it holds no state, and
 * CommandFactory.CreateCommand(209030, 1) creates it from the class name built with that code.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands.V1
{
    class Cmd209030 : IStockManagerCommand
    {
        #region IStockManagerCommand 成员

        public int Code
        {
            get { return 209030; }
        }

        public string Name
        {
            get { return "Notify"; }
        }

        public int Version
        {
            get { return 1; }
        }

        public string Description
        {
            get { return "消息提醒"; }
        }

        #endregion
    }
}
