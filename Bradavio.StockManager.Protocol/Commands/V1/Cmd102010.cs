/*
 * Version 1 command 102010, requesting friend information; every property returns a constant, and
 * CommandFactory finds the class through the name Cmd102010 in namespace V1.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands.V1
{
    class Cmd102010 : IStockManagerCommand
    {
        #region IStockManagerCommand 成员

        public int Code
        {
            get { return 102010; }
        }

        public string Name
        {
            get { return "Get_Friends"; }
        }

        public int Version
        {
            get { return 1; }
        }

        public string Description
        {
            get { return "请求好友信息"; }
        }

        #endregion
    }
}
