/*
 * Version 1 command 401000, an error in the request for the login verification random string; it
 * only returns constants, and CreateCommand(401000, 1) finds it by name.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands.V1
{
    class Cmd401000 : IStockManagerCommand
    {
        #region IStockManagerCommand 成员

        public int Code
        {
            get { return 401000; }
        }

        public string Name
        {
            get { return "RndStr_Err"; }
        }

        public int Version
        {
            get { return 1; }
        }

        public string Description
        {
            get { return "请求登录验证随机串错误"; }
        }

        #endregion
    }
}
