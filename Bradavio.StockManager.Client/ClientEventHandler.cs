/*
 * Delegate signature for events that pass ClientEventArgs to their handlers.
 */
namespace Bradavio.StockManager.Client
{
    public delegate void ClientEventHandler(object sender, ClientEventArgs e);
}
