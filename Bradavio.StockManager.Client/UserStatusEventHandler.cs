/*
 * Delegate signature for events that deliver UserStatusEventArgs to handlers.
 */
namespace Bradavio.StockManager.Client
{
    public delegate void UserStatusEventHandler(object sender, UserStatusEventArgs e);
}
