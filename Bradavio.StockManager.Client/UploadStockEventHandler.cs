/*
 * Delegate signature for events that deliver UploadStockEventArgs to handlers.
 */
namespace Bradavio.StockManager.Client
{
    public delegate void UploadStockEventHandler
        (object sender, UploadStockEventArgs e);
}
