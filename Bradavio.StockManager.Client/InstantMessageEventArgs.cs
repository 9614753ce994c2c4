/*
 * Event data pairing a WorkEventArgs message with an instant message's MessageParameter. Both are
 * set in the constructor and can be replaced later through their setters.
 */
using Bradavio.StockManager.Protocol.CmdParameters.V1;
using Bradavio.StockManager.Protocol.CmdParameters;
using Bradavio.StockManager.Protocol;


namespace Bradavio.StockManager.Client
{
    public class InstantMessageEventArgs : WorkEventArgs
    {
        private MessageParameter _instantMsg;

        public MessageParameter InstantMessage
        {
            get { return _instantMsg; }
            set { _instantMsg = value; }
        }

        public InstantMessageEventArgs(string workMsg, MessageParameter instantMsg)
            : base(workMsg)
        {
            _instantMsg = instantMsg;
        }
    }
}
