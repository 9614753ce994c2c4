/*
 * Work event data that adds an UploadStockParameter, exposed as Stocks, to the WorkEventArgs
 * message. The parameter is stored as given, including null.
 */
using Bradavio.StockManager.Protocol.CmdParameters.V1;
using Bradavio.StockManager.Protocol.CmdParameters;

namespace Bradavio.StockManager.Client
{
    public class UploadStockEventArgs: WorkEventArgs
    {
        private UploadStockParameter _stocks;
        public UploadStockParameter Stocks
        {
            get { return this._stocks; }
            set { this._stocks = value; }
        }
        public UploadStockEventArgs(string workMsg, 
            UploadStockParameter stocks) : base(workMsg)
        {
            this._stocks = stocks;
        }
    }
}
