/*
 * Protocol exception that records the version and code of the command involved, alongside its
 * message.
 */
namespace Bradavio.StockManager.Protocol
{
    public class CommandException : ProtocolException
    {
        private string mMsg;
        private int mCmdVersion;
        private int mCmdCode;
        /// <summary>
        /// Returns the text stored at construction, the same text passed to the base constructor.
        /// </summary>
        public override string Message
        {
            get { return mMsg; }
        }
        public int CmdVersion
        {
            get { return mCmdVersion; }
        }
        public int CmdCode
        {
            get { return mCmdCode; }
        }
        /// <summary>
        /// With this constructor CmdVersion and CmdCode both stay 0.
        /// </summary>
        public CommandException(string msg)
            : base(msg)
        {
            mMsg = msg;
        }
        public CommandException(string msg, int cmdVersion, int cmdCode)
            : base(msg)
        {
            mMsg = msg;
            mCmdVersion = cmdVersion;
            mCmdCode = cmdCode;
        }
    }
}
