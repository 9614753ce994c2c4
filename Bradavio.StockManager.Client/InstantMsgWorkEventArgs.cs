/*
 * Work event data that adds the sending and receiving user IDs to the message kept by
 * WorkEventArgs.
 */
namespace Bradavio.StockManager.Client
{
    public class InstantMsgWorkEventArgs : WorkEventArgs
    {
        private int _toUserID;
        private int _fromUserID;
        public int ToUserID
        {
            get { return this._toUserID;}
            set { this._toUserID = value; }
        }
        public int FromUserID
        {
            get { return this._fromUserID; }
            set { this._fromUserID = value; }
        }

        /// <summary>
        /// The arguments take the sender ID first and then the receiver ID, the reverse of the
        /// property order above.
        /// </summary>
        public InstantMsgWorkEventArgs(string workMsg,int fromUserID, int toUserID)
            : base(workMsg)
        {
            this._fromUserID = fromUserID;
            this._toUserID = toUserID;
        }
    }
}
