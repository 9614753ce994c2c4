/*
 * Work event data that adds an UploadQuotePriceParameter, exposed as quoteprices, to the message
 * held by WorkEventArgs. The constructor stores the parameter as given, without a null check.
 */
using Bradavio.StockManager.Protocol.CmdParameters.V1;
using Bradavio.StockManager.Protocol.CmdParameters;

namespace Bradavio.StockManager.Client
{
    public class UploadQuotePriceEventArgs : WorkEventArgs
    {
        private UploadQuotePriceParameter _quoteprice;
        public UploadQuotePriceParameter quoteprices
        {
            get { return this._quoteprice; }
            set { this._quoteprice = value; }
        }
        public UploadQuotePriceEventArgs(string workMsg,
            UploadQuotePriceParameter quoteprice)
            : base(workMsg)
        {
            this._quoteprice = quoteprice;
        }
    }
}
