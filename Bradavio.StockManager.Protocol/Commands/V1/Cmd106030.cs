/*
 * Version 1 command 106030, uploading quote price information; it holds no state, and
 * CommandFactory.CreateCommand(106030, 1) creates it from the matching class name.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands.V1
{
    class Cmd106030 : IStockManagerCommand
    {
        #region IStockManagerCommand 成员

        public int Code
        {
            get { return 106030; }
        }

        public string Name
        {
            get { return "Upload_QuotePrice"; }
        }

        public int Version
        {
            get { return 1; }
        }

        public string Description
        {
            get { return "上传报价信息"; }
        }

        #endregion
    }
}
