/*
 * Version 1 command 109060, feedback on an instant messaging reminder; it only reports constant
 * values, and CommandFactory finds it from code 109060 and version 1.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands.V1
{
    class Cmd109060 : IStockManagerCommand
    {
        #region IStockManagerCommand 成员

        public int Code
        {
            get { return 109060; }
        }

        public string Name
        {
            get { return "Hqm_Notify_Succ"; }
        }

        public int Version
        {
            get { return 1; }
        }

        public string Description
        {
            get { return "即时通提醒反馈"; }
        }

        #endregion
    }
}
