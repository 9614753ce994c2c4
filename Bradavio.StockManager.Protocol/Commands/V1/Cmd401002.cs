/*
 * Version 1 command 401002, reporting that the company account is disabled; its properties return
 * constants, and CommandFactory builds its class name from the code and version.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands.V1
{
    class Cmd401002 : IStockManagerCommand
    {
        #region IStockManagerCommand 成员

        public int Code
        {
            get { return 401002; }
        }

        public string Name
        {
            get { return "Company_Disabled"; }
        }

        public int Version
        {
            get { return 1; }
        }

        public string Description
        {
            get { return "公司帐号已禁用"; }
        }

        #endregion
    }
}
