/*
 * Version 1 command 401001, reporting a wrong serial number; the class is stateless, and
 * CommandFactory.CreateCommand(401001, 1) instantiates it by reflection through the name
 * Cmd401001.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands.V1
{
    class Cmd401001 : IStockManagerCommand
    {
        #region IStockManagerCommand 成员

        public int Code
        {
            get { return 401001; }
        }

        public string Name
        {
            get { return "SerialNumber_Err"; }
        }

        public int Version
        {
            get { return 1; }
        }

        public string Description
        {
            get { return "序列号错误"; }
        }

        #endregion
    }
}
