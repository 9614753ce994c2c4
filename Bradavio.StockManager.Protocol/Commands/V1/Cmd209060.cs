/*
 * Version 1 command 209060, an instant messaging reminder whose feedback is command 109060; its
 * values are constant, and CommandFactory locates the class from its code and version.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands.V1
{
    class Cmd209060 : IStockManagerCommand
    {
        #region IStockManagerCommand 成员

        public int Code
        {
            get { return 209060; }
        }

        public string Name
        {
            get { return "Hqm_Notify"; }
        }

        public int Version
        {
            get { return 1; }
        }

        public string Description
        {
            get { return "即时通提醒"; }
        }

        #endregion
    }
}
