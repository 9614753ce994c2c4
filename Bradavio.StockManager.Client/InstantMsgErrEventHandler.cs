/*
 * Delegate signature for error events that carry InstantMsgWorkEventArgs with user IDs.
 */
namespace Bradavio.StockManager.Client
{
    public delegate void InstantMsgErrEventHandler
        (object sender, InstantMsgWorkEventArgs e);
}
