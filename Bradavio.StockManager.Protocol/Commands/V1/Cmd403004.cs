/*
 * Version 1 command 403004: the server could not forward a message because of a command parameter
 * error; the values are fixed, and CommandFactory instantiates it by name.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands.V1
{
    class Cmd403004 : IStockManagerCommand
    {
        #region IStockManagerCommand 成员

        public int Code
        {
            get { return 403004; }
        }

        public string Name
        {
            get { return "Msg_Parameter_Err"; }
        }

        public int Version
        {
            get { return 1; }
        }

        public string Description
        {
            get { return "服务器端转发不成功，命令参数错误"; }
        }

        #endregion
    }
}
