/*
 * Version 1 command 203000, reporting a successful message forward; its values are constants, and
 * CommandFactory.CreateCommand(203000, 1) instantiates it by reflection on the class name.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands.V1
{
    class Cmd203000 : IStockManagerCommand
    {
        #region IStockManagerCommand 成员

        public int Code
        {
            get { return 203000; }
        }

        public string Name
        {
            get { return "Trans_Message_Succ"; }
        }

        public int Version
        {
            get { return 1; }
        }

        public string Description
        {
            get { return "转发消息成功"; }
        }

        #endregion
    }
}
