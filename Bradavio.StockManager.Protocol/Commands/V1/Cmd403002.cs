/*
 * Version 1 command 403002: the server could not forward a message because the user does not
 * exist; the class holds only constants and is created by CommandFactory through reflection.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands.V1
{
    class Cmd403002 : IStockManagerCommand
    {
        #region IStockManagerCommand 成员

        public int Code
        {
            get { return 403002; }
        }

        public string Name
        {
            get { return "User_NotExists_OffMsg"; }
        }

        public int Version
        {
            get { return 1; }
        }

        public string Description
        {
            get { return "服务器端转发不成功，用户不存在"; }
        }

        #endregion
    }
}
