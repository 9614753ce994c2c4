/*
 * Delegate signature for events that deliver UploadCustomerEventArgs to handlers.
 */
namespace Bradavio.StockManager.Client
{
    public delegate void UploadCustomerEventHandler(object sender, UploadCustomerEventArgs e);
}
