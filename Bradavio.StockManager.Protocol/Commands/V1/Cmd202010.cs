/*
 * Version 1 command 202010, sending friend information as the final part; 202011 marks a part with
 * more to follow, and both classes carry only constants.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands.V1
{
    class Cmd202010 : IStockManagerCommand
    {
        #region IStockManagerCommand 成员

        public int Code
        {
            get { return 202010; }
        }

        public string Name
        {
            get { return "Send_Friends_Finish"; }
        }

        public int Version
        {
            get {return 1; }
        }

        public string Description
        {
            get { return "发送好友信息（结束）"; }
        }

        #endregion
    }
}
