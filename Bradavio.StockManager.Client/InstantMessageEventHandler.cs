/*
 * Delegate signature for events that deliver InstantMessageEventArgs to handlers.
 */
namespace Bradavio.StockManager.Client
{
    public delegate void InstantMessageEventHandler(
        object sender, InstantMessageEventArgs e);
}
