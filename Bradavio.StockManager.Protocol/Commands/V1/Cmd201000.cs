/*
 * Version 1 command 201000, by which the server sends the login verification random string; all
 * properties are constants, and CreateCommand(201000, 1) resolves the class name Cmd201000.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands.V1
{
    class Cmd201000 : IStockManagerCommand
    {
        #region IStockManagerCommand 成员

        public int Code
        {
            get { return 201000; }
        }

        public string Name
        {
            get { return "Send_RndStr"; }
        }

        public int Version
        {
            get { return 1; }
        }

        public string Description
        {
            get { return "服务器发送登录验证随机串"; }
        }

        #endregion
    }
}
