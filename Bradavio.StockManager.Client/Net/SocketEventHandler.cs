/*
 * Delegate signature for socket events that pass SocketEventArgs to handlers.
 */
namespace Bradavio.StockManager.Client.Net
{
    public delegate void SocketEventHandler(object sender, SocketEventArgs e);
}
