/*
 * Version 1 command 401012, rejecting a login made in a disallowed time period; it holds no state,
 * and CommandFactory resolves it by reflection from its code.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands.V1
{
    class Cmd401012 : IStockManagerCommand
    {
        #region IStockManagerCommand 成员

        public int Code
        {
            get { return 401012; }
        }

        public string Name
        {
            get { return "Login_Time_Err"; }
        }

        public int Version
        {
            get { return 1; }
        }

        public string Description
        {
            get { return "非法时段登录"; }
        }

        #endregion
    }
}
