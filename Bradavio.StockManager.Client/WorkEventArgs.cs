/*
 * Event data classes built on WorkEventArgs, whose settable WorkMessage carries a status text. The
 * two subclasses add either an UploadCustomerParameter payload or a seconds-to-timeout count, each
 * set in its constructor and replaceable through its setter.
 */
using System;

using Bradavio.StockManager.Protocol.CmdParameters.V1;

namespace Bradavio.StockManager.Client
{
    public class WorkEventArgs : EventArgs
    {
        protected string _workMsg;

        public WorkEventArgs(string workMsg)
        {
            _workMsg = workMsg;
        }

        public string WorkMessage
        {
            get { return _workMsg; }
            set { _workMsg = value; }
        }
    }

    public class UploadCustomerEventArgs : WorkEventArgs
    {
        private UploadCustomerParameter _customers;
        public UploadCustomerParameter Customers
        {
            set { _customers = value; }
            get { return _customers; }
        }

        public UploadCustomerEventArgs(string workMsg, UploadCustomerParameter customers)
            : base(workMsg)
        {
            _customers = customers;
        }
    }

    public class TimeOutNotifyEventArgs:WorkEventArgs
    {
        /// <summary>
        /// Not checked, so zero or negative values are stored as given.
        /// </summary>
        private int _secondsToTimeOut;

        public int SecondsToTimeOut
        {
            get { return _secondsToTimeOut; }
            set { _secondsToTimeOut = value; }
        }

        public TimeOutNotifyEventArgs(string workMsg, int secondsToTimeOut)
            : base(workMsg)
        {
            _secondsToTimeOut = secondsToTimeOut;
        }
    }
}
