/*
 * Version 1 command 401012's neighbour 402010, reporting an error while getting friend
 * information; its values are constant, and CommandFactory instantiates it from code 402010 and
 * version 1.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands.V1
{
    class Cmd402010 : IStockManagerCommand
    {
        #region IStockManagerCommand 成员

        public int Code
        {
            get { return 402010; }
        }

        public string Name
        {
            get { return "Get_FriendList_Err"; }
        }

        public int Version
        {
            get { return 1; }
        }

        public string Description
        {
            get { return "取好友信息错误"; }
        }

        #endregion
    }
}
