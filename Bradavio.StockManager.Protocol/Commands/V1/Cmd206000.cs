/*
 * Version 1 command 206000, reporting a successful stock upload; each property is a constant, and
 * CommandFactory.CreateCommand(206000, 1) creates it through the matching class name.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands.V1
{
    class Cmd206000 : IStockManagerCommand
    {
        #region IStockManagerCommand 成员

        public int Code
        {
            get { return 206000; }
        }

        public string Name
        {
            get { return "Upload_Stock_Succ"; }
        }

        public int Version
        {
            get { return 1; }
        }

        public string Description
        {
            get { return "上传库存成功"; }
        }

        #endregion
    }
}
