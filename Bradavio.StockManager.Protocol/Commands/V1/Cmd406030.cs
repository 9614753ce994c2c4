/*
 * Version 1 command 406030, reporting that a quote price upload failed; all four properties are
 * constants, and CommandFactory instantiates it from code 406030 and version 1.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands.V1
{
    class Cmd406030 : IStockManagerCommand
    {
        #region IStockManagerCommand 成员

        public int Code
        {
            get { return 406030; }
        }

        public string Name
        {
            get { return "Upload_QuotePrice_Faild"; }
        }

        public int Version
        {
            get { return 1; }
        }

        public string Description
        {
            get { return "上传报价信息失败"; }
        }

        #endregion
    }
}
