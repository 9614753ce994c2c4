/*
 * Describes version 1 command 201010, reporting that login verification succeeded; each property
 * returns a fixed value, and CommandFactory instantiates the class from its code and version.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands.V1
{
    class Cmd201010 : IStockManagerCommand
    {
        #region IStockManagerCommand 成员

        public int Code
        {
            get { return 201010; }
        }

        public string Name
        {
            get { return "Login_Succ"; }
        }

        public int Version
        {
            get { return 1; }
        }

        public string Description
        {
            get { return "登录验证成功"; }
        }

        #endregion
    }
}
