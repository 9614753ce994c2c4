/*
 * Describes version 1 command 106020, uploading customer information; the values are fixed, and
 * CommandFactory reaches the class by reflection from code 106020 and version 1.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands.V1
{
    class Cmd106020 : IStockManagerCommand
    {
        #region IStockManagerCommand 成员

        public int Code
        {
            get { return 106020; }
        }

        public string Name
        {
            get { return "Upload_Customer"; }
        }

        public int Version
        {
            get { return 1; }
        }

        public string Description
        {
            get { return "上传客户信息"; }
        }

        #endregion
    }
}
