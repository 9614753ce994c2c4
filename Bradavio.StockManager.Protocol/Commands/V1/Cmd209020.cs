/*
 * Version 1 command 209020, forcing the earlier session to exit when the same user logs in
 * elsewhere; its properties return constants, and CommandFactory resolves it by name.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands.V1
{
    class Cmd209020 : IStockManagerCommand
    {
        #region IStockManagerCommand 成员

        public int Code
        {
            get { return 209020; }
        }

        public string Name
        {
            get { return "Force_Exit"; }
        }

        public int Version
        {
            get { return 1; }
        }

        public string Description
        {
            get { return "同名异地登录，原会话强制退出"; }
        }

        #endregion
    }
}
