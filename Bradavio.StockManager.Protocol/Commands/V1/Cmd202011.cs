/*
 * Version 1 command 202011, sending friend information with more parts still to come, as opposed
 * to 202010 for the last part; its properties return constants.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands.V1
{
    class Cmd202011 : IStockManagerCommand
    {
        #region IStockManagerCommand 成员

        public int Code
        {
            get { return 202011; }
        }

        public string Name
        {
            get { return "Send_Friends_Next"; }
        }

        public int Version
        {
            get { return 1; }
        }

        public string Description
        {
            get { return "发送好友信息（有后续）"; }
        }

        #endregion
    }
}
