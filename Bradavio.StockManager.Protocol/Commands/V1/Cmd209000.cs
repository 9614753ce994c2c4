/*
 * Version 1 command 209000, a notice of a user's online status; the class carries only constants
 * and is found through its class name by CommandFactory.CreateCommand(209000, 1).
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands.V1
{
    class Cmd209000 : IStockManagerCommand
    {
        #region IStockManagerCommand 成员

        public int Code
        {
            get { return 209000; }
        }

        public string Name
        {
            get { return "Notify_User_Status"; }
        }

        public int Version
        {
            get { return 1; }
        }

        public string Description
        {
            get { return "用户在线状态提醒"; }
        }

        #endregion
    }
}
