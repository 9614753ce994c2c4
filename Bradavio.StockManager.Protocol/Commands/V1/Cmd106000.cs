/*
 * Version 1 command 106000, uploading stock; this is the class resolved in the CommandFactory
 * example, and all four of its properties return constants.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands.V1
{
    class Cmd106000 : IStockManagerCommand
    {
        #region IStockManagerCommand 成员

        public int Code
        {
            get { return 106000; }
        }

        public string Name
        {
            get { return "Upload_Stock"; }
        }

        public int Version
        {
            get { return 1; }
        }

        public string Description
        {
            get { return "上传库存"; }
        }

        #endregion
    }
}
