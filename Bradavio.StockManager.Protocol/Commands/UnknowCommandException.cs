/*
 * CommandException variant that must be given a message, a command version and a code.
 */
namespace Bradavio.StockManager.Protocol.Commands
{
    public class UnknowCommandException : CommandException
    {
        public UnknowCommandException(string msg, int cmdVersion, int cmdCode)
            : base(msg,cmdVersion,cmdCode){}
    }
}
