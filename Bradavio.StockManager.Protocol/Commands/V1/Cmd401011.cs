/*
 * Version 1 command 401011, reporting a wrong machine identification code; its properties are
 * constants, and CommandFactory.CreateCommand(401011, 1) finds the class through the name
 * Cmd401011.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands.V1
{
    class Cmd401011 : IStockManagerCommand
    {
        #region IStockManagerCommand 成员

        public int Code
        {
            get { return 401011; }
        }

        public string Name
        {
            get { return "Login_ComputerIdentity_Err"; }
        }

        public int Version
        {
            get { return 1; }
        }

        public string Description
        {
            get { return "机器识别码错误"; }
        }

        #endregion
    }
}
