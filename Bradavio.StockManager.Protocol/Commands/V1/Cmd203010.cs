/*
 * Version 1 command 203010, a message forwarded by the server side; the class supplies only
 * constant values, and CommandFactory locates it through the name Cmd203010.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands.V1
{
    class Cmd203010 : IStockManagerCommand
    {
        #region IStockManagerCommand 成员

        public int Code
        {
            get { return 203010; }
        }

        public string Name
        {
            get { return "Trans_Message"; }
        }

        public int Version
        {
            get { return 1; }
        }

        public string Description
        {
            get { return "服务器端转发消息"; }
        }

        #endregion
    }
}
