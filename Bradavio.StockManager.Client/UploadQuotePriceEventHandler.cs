/*
 * Delegate signature for events that deliver UploadQuotePriceEventArgs to handlers.
 */
namespace Bradavio.StockManager.Client
{
    public delegate void UploadQuotePriceEventHandler(object sender, UploadQuotePriceEventArgs e);
}
