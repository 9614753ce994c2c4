/*
 * Version 1 command 401013, reporting that the user account has been disabled; each property
 * returns a constant, and CreateCommand(401013, 1) locates the class by its name.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands.V1
{
    class Cmd401013 : IStockManagerCommand
    {
        #region IStockManagerCommand 成员

        public int Code
        {
            get { return 401013; }
        }

        public string Name
        {
            get { return "Login_Limited_Err"; }
        }

        public int Version
        {
            get { return 1; }
        }

        public string Description
        {
            get { return "帐号已被禁用"; }
        }

        #endregion
    }
}
