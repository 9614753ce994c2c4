/*
 * Delegate signature for notifications carrying NotifyEventArgs with an arbitrary parameter.
 */
namespace Bradavio.StockManager.Client
{
    public delegate void NotifyeventHandler(object sender, NotifyEventArgs e);

}
