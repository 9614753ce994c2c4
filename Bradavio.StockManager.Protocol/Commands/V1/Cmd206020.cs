/*
 * Version 1 command 206020, reporting that customer information was uploaded; it has no state, and
 * CreateCommand(206020, 1) resolves it by reflection on its class name.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands.V1
{
    class Cmd206020 : IStockManagerCommand
    {
        #region IStockManagerCommand 成员

        public int Code
        {
            get { return 206020; }
        }

        public string Name
        {
            get { return "Upload_Customer_Succ"; }
        }

        public int Version
        {
            get { return 1; }
        }

        public string Description
        {
            get { return "上传客户信息成功"; }
        }

        #endregion
    }
}
