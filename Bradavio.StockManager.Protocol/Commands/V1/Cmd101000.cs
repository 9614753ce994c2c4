/*
 * Describes version 1 command 101000, a client request for the login verification random string;
 * CommandFactory.CreateCommand(101000, 1) locates it because its class name embeds that code.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands.V1
{
    class Cmd101000 : IStockManagerCommand
    {
        #region IStockManagerCommand 成员

        public int Code
        {
            get { return 101000; }
        }

        public string Name
        {
            get { return "RndStr_Req"; }
        }

        public int Version
        {
            get { return 1; }
        }

        public string Description
        {
            get { return "客户端请求登录验证随机串"; }
        }

        #endregion
    }
}
