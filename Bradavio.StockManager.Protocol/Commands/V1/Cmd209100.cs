/*
 * Version 1 command 209100, a countdown exit for a restricted time period; its properties return
 * constants, and CommandFactory finds the class by combining version 1 with code 209100.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands.V1
{
    class Cmd209100 : IStockManagerCommand
    {
        #region IStockManagerCommand 成员

        public int Code
        {
            get { return 209100; }
        }

        public string Name
        {
            get { return "Time_Out_Force_Exit"; }
        }

        public int Version
        {
            get { return 1; }
        }

        public string Description
        {
            get { return "限制时段倒计时退出"; }
        }

        #endregion
    }
}
