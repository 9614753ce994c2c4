/*
 * Event data for a heartbeat: the WorkEventArgs message plus its HeartBeatParameter, which can
 * still be replaced after construction.
 */
using Bradavio.StockManager.Protocol.CmdParameters.V1;

namespace Bradavio.StockManager.Client
{
    public class HeartBeatEventArgs : WorkEventArgs
    {
        private HeartBeatParameter _param;

        public HeartBeatParameter Param
        {
            get { return _param; }
            set { _param = value; }
        }

        public HeartBeatEventArgs(string workMsg, HeartBeatParameter param)
            : base(workMsg)
        {
            _param = param;
        }
    }
}
