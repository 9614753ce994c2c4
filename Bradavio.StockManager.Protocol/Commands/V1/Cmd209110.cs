/*
 * Version 1 command 209110, by which the server kicks a user out; each property returns a fixed
 * value, and CommandFactory resolves the class from code 209110 and version 1.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands.V1
{
    class Cmd209110 : IStockManagerCommand
    {
        #region IStockManagerCommand 成员

        public int Code
        {
            get { return 209110; }
        }

        public string Name
        {
            get { return "Kick_Out_Exit"; }
        }

        public int Version
        {
            get { return 1; }
        }

        public string Description
        {
            get { return "服务器踢出"; }
        }

        #endregion
    }
}
