/*
 * Version 1 command 406020, reporting that a customer information upload failed; it has no state,
 * and CreateCommand(406020, 1) resolves it by reflection on its class name.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands.V1
{
    class Cmd406020 : IStockManagerCommand
    {
        #region IStockManagerCommand 成员

        public int Code
        {
            get { return 406020; }
        }

        public string Name
        {
            get { return "Upload_Customer_Faild"; }
        }

        public int Version
        {
            get { return 1; }
        }

        public string Description
        {
            get { return "上传客户信息失败"; }
        }

        #endregion
    }
}
