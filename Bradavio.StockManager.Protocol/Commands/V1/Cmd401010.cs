/*
 * Version 1 command 401010, reporting a wrong user name or password; the class only returns
 * constants, and CommandFactory instantiates it from code 401010 and version 1.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands.V1
{
    class Cmd401010 : IStockManagerCommand
    {
        #region IStockManagerCommand 成员

        public int Code
        {
            get { return 401010; }
        }

        public string Name
        {
            get { return "Login_Err"; }
        }

        public int Version
        {
            get { return 1; }
        }

        public string Description
        {
            get { return "用户名密码错误"; }
        }

        #endregion
    }
}
