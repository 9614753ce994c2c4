/*
 * Version 1 command 401003, reporting that the company account's service period has passed; every
 * property is fixed, and CreateCommand(401003, 1) resolves the class by its name.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands.V1
{
    class Cmd401003 : IStockManagerCommand
    {
        #region IStockManagerCommand 成员

        public int Code
        {
            get { return 401003; }
        }

        public string Name
        {
            get { return "Company_Service_Time_Err"; }
        }

        public int Version
        {
            get { return 1; }
        }

        public string Description
        {
            get { return "公司帐号服务器已过"; }
        }

        #endregion
    }
}
