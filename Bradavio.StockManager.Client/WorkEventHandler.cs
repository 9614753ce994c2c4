/*
 * Delegate signature for events that deliver WorkEventArgs to handlers.
 */
namespace Bradavio.StockManager.Client
{
    public delegate void WorkEventHandler
        (object sender, WorkEventArgs e);
}
