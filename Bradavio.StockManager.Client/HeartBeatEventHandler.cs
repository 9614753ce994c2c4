/*
 * Delegate signature for events that deliver HeartBeatEventArgs to handlers.
 */
namespace Bradavio.StockManager.Client
{
    public delegate void HeartBeatEventHandler(object sender, HeartBeatEventArgs e);
}
