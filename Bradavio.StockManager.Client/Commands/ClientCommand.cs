/*
 * Base class for client requests. Each command takes a fresh sequence number from its
 * StockManagerClient when it is built and holds the request parameter, and the subclass sets the
 * protocol command. The outgoing Datagram is built from these on first use. Send passes the
 * command to the client, and Receive filters incoming datagrams before a subclass's
 * ReceiveDatagram handles the rest.
 */
using Bradavio.StockManager.Protocol;
using Bradavio.StockManager.Protocol.Commands;
using Bradavio.StockManager.Protocol.CmdParameters;
using Bradavio.StockManager.Protocol.CmdParameters.V1;

namespace Bradavio.StockManager.Client.Commands
{
    public abstract class ClientCommand
    {
        /// <summary>
        /// Set once in the constructor from client.NextCmdSequence and carried in the outgoing
        /// datagram.
        /// </summary>
        protected int _sequence;
        public int Sequence
        {
            get { return _sequence; }
        }

        protected StockManagerClient client;
        public StockManagerClient Client
        {
            get { return client; }
        }

        /// <summary>
        /// 此命令的数据请求格式
        /// </summary>
        protected IStockManagerCommand _cmd;
        /// <summary>
        /// Left null by the base; a subclass sets it in its constructor, since the datagram is
        /// built from whatever it holds when Datagrm4Send is first read.
        /// </summary>
        public IStockManagerCommand Command
        {
            get { return _cmd; }
        }

        /// <summary>
        /// 此命令的数据请求参数
        /// </summary>
        protected Parameter _parameter;
        public Parameter CmdParameter
        {
            get { return _parameter; }
        }

        /// <summary>
        /// 此命令的数据响应参数
        /// </summary>
        protected Parameter _result;
        public Parameter CmdResult
        {
            get { return _result; }
        }

        /// <summary>
        /// 准备发送的数据报
        /// </summary>
        protected Datagram _datagram4Send;
        public Datagram Datagrm4Send
        {
            get
            {
                // Built once and cached, so later changes to the command or parameter are not
                // reflected. A null parameter gives an empty XML body.
                if (_datagram4Send == null)
                {
                    string xml = CmdParameter == null ? "" : CmdParameter.XML;
                    _datagram4Send = new Datagram(Command, Sequence, xml);
                }
                return _datagram4Send;
            }
        }

        /// <summary>
        /// The client must not be null, since a sequence is drawn from it here; each construction
        /// uses up one number even if the command is never sent.
        /// </summary>
        protected ClientCommand(Parameter param, StockManagerClient client)
        {
            _parameter = param;
            this.client = client;
            _sequence = client.NextCmdSequence();
        }

        public void Send()
        {
            this.Client.Send(this);
        }

        public void Receive(Datagram dg)
        {
            // Replies with these codes are dropped here and never reach ReceiveDatagram; every
            // other code is passed on.
            switch (dg.Command.Code)
            {
                case 200:
                case 201:
                case 202:
                case 300:
                case 400:
                case 401:
                case 402:
                case 403:
                    break;
                default:
                    this.ReceiveDatagram(dg);
                    break;
            }
        }

        public abstract void ReceiveDatagram(Datagram dg);
    }
}
