/*
 * Version 1 command 403000: the server could not forward a message and stored it as an offline
 * message instead; properties are constants, and CommandFactory resolves the class by name.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands.V1
{
    class Cmd403000 : IStockManagerCommand
    {
        #region IStockManagerCommand 成员

        public int Code
        {
            get { return 403000; }
        }

        public string Name
        {
            get { return "Saved_OffMsg"; }
        }

        public int Version
        {
            get { return 1; }
        }

        public string Description
        {
            get { return "服务器端转发不成功，存储离线留言"; }
        }

        #endregion
    }
}
