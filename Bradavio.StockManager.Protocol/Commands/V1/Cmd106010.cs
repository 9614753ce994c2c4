/*
 * Version 1 heartbeat command 106010; its properties return constants, and
 * CommandFactory.CreateCommand(106010, 1) instantiates it through the implicit parameterless
 * constructor.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands.V1
{
    class Cmd106010 : IStockManagerCommand
    {
        #region IStockManagerCommand 成员

        public int Code
        {
            get { return 106010; }
        }

        public string Name
        {
            get { return "Keep_Alive"; }
        }

        public int Version
        {
            get { return 1; }
        }

        public string Description
        {
            get { return "保持心跳"; }
        }

        #endregion
    }
}
