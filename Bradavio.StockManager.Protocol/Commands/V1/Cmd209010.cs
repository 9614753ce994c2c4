/*
 * Version 1 command 209010 for forwarding a message, distinct from 203010 by its code; its
 * properties return constants, and reflection locates it by the name Cmd209010.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands.V1
{
    class Cmd209010 : IStockManagerCommand
    {
        #region IStockManagerCommand 成员

        public int Code
        {
            get { return 209010; }
        }

        public string Name
        {
            get { return "Tans_Msg"; }
        }

        public int Version
        {
            get { return 1; }
        }

        public string Description
        {
            get { return "转发消息"; }
        }

        #endregion
    }
}
