/*
 * Version 1 command 206030, reporting a successful quote price upload; all four properties are
 * constants, and CommandFactory instantiates it from code 206030 with version 1.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands.V1
{
    class Cmd206030 : IStockManagerCommand
    {
        #region IStockManagerCommand 成员

        public int Code
        {
            get { return 206030; }
        }

        public string Name
        {
            get { return "Upload_QuotePrice_Succ"; }
        }

        public int Version
        {
            get { return 1; }
        }

        public string Description
        {
            get { return "上传报价信息成功"; }
        }

        #endregion
    }
}
