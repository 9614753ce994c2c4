/*
 * Version 1 command 406000, reporting that a stock upload failed; each property is a constant, and
 * CommandFactory.CreateCommand(406000, 1) creates it through the matching class name.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands.V1
{
    class Cmd406000 : IStockManagerCommand
    {
        #region IStockManagerCommand 成员

        public int Code
        {
            get { return 406000; }
        }

        public string Name
        {
            get { return "Upload_Stock_Faild"; }
        }

        public int Version
        {
            get { return 1; }
        }

        public string Description
        {
            get { return "上传库存失败"; }
        }

        #endregion
    }
}
