/*
 * Collects offline messages that the server may send across several reply datagrams. Each 203021
 * reply appends its messages and leaves the command waiting. A 203020 reply appends its own
 * messages, publishes everything gathered so far as the result, raises the offline-message event
 * and unregisters the command. A batch that fails to parse is ignored and adds nothing, so the
 * command still finishes normally.
 */
using Bradavio.StockManager.Protocol.CmdParameters;

using Bradavio.StockManager.Protocol.CmdParameters.V1;
using Bradavio.StockManager.Protocol.Commands;
using Bradavio.StockManager.Protocol.Commands.V1;

namespace Bradavio.StockManager.Client.Commands
{
    class OffLineMsgReqCommand : ClientCommand
    {
        /// <summary>
        /// Accumulator shared by every reply this instance receives. It is assigned to _result only
        /// on the final code, so the event handler sees all batches that arrived before it.
        /// </summary>
        OffLineMsgParameter offLineMsgs = new OffLineMsgParameter();
        public OffLineMsgReqCommand(Parameter param, StockManagerClient client)
            : base(param, client)
        {
            this._cmd = CommandFactory.CreateCommand(103020, CommandVersion.V1);
        }

        public override void ReceiveDatagram(Protocol.Datagram dg)
        {
            if (dg == null) return;

            switch (dg.Command.Code)
            {
                case 203020:
                    OffLineMsgParameter result = null;
                    // A parse failure leaves result null and is swallowed, so a bad final batch
                    // still completes the command with whatever was already collected.
                    try
                    {
                        result = Parameter.LoadFromXmlString<OffLineMsgParameter>(dg.Data);
                    }
                    catch
                    { }
                    if (result != null)
                    {
                        foreach (MessageParameterWithUserInfo info in result.MsgList)
                        {
                            this.offLineMsgs.MsgList.Add(info);
                        }
                    }
                    // This is set even when no batch was ever parsed, so the result is then an
                    // empty parameter rather than null.
                    _result = offLineMsgs;
                    this.client.RaiseOnGetOffLineMsg("获取离线留言完成", this);
                    client.RemoveCmd(Sequence);
                    break;
                case 203021:
                    OffLineMsgParameter param = null;
                    try
                    {
                        param = Parameter.LoadFromXmlString<OffLineMsgParameter>(dg.Data);
                    }
                    catch
                    { }
                    if (param != null)
                    {
                        foreach (MessageParameterWithUserInfo info in param.MsgList)
                        {
                            this.offLineMsgs.MsgList.Add(info);
                        }
                    }

                    // Unlike the final code, this one does not raise an event or remove the
                    // command, because more batches are expected.
                    break;
            }
        }
    }
}
