/*
 * Fixed descriptor for command 101010 at version 1, the login verification request; all four
 * properties are constants, and CreateCommand(101010, 1) resolves this class by name.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands.V1
{
    class Cmd101010 : IStockManagerCommand
    {
        #region IStockManagerCommand 成员

        public int Code
        {
            get { return 101010; }
        }

        public string Name
        {
            get { return "Login_Req"; }
        }

        public int Version
        {
            get { return 1; }
        }

        public string Description
        {
            get { return "登录验证"; }
        }

        #endregion
    }
}
