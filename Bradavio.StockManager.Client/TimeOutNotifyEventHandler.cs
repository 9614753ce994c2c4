/*
 * Delegate signature for events that deliver TimeOutNotifyEventArgs to handlers.
 */
namespace Bradavio.StockManager.Client
{
    public delegate void TimeOutNotifyEventHandler(object sender, TimeOutNotifyEventArgs e);

}
