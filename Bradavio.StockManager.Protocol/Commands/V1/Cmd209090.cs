/*
 * Version 1 command 209090, described as a call table; its properties return constants, and
 * CommandFactory.CreateCommand(209090, 1) instantiates it by reflection on the name Cmd209090.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands.V1
{
    class Cmd209090 : IStockManagerCommand
    {
        #region IStockManagerCommand 成员

        public int Code
        {
            get { return 209090; }
        }

        public string Name
        {
            get { return "HqmCallFriend"; }
        }

        public int Version
        {
            get { return 1; }
        }

        public string Description
        {
            get { return "呼叫表"; }
        }

        #endregion
    }
}
