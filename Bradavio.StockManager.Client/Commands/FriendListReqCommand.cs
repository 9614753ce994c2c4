/*
 * Sends a friend-list request and handles the reply datagrams that come back for it. One reply
 * code carries a user-info list, which is parsed into the command's result before the friend-list
 * event is raised. Another reply code, or a parse failure, raises an error event instead. Both
 * outcomes then unregister the command from the client by its Sequence, while code 202011 is
 * ignored and the command stays registered.
 */
using Bradavio.StockManager.Protocol.Commands.V1;
using Bradavio.StockManager.Protocol.CmdParameters;
using Bradavio.StockManager.Protocol.Commands;

namespace Bradavio.StockManager.Client.Commands
{
    class FriendListReqCommand : ClientCommand
    {
        public FriendListReqCommand(Parameter param, StockManagerClient client)
            : base(param, client)
        {
            this._cmd = CommandFactory.CreateCommand(102010, CommandVersion.V1);
        }

        public override void ReceiveDatagram(Protocol.Datagram dg)
        {
            // A null datagram is dropped without touching the client, so the command stays
            // registered.
            if (dg == null) return;

            switch (dg.Command.Code)
            {
                case 202010:
                    try
                    {
                        // If XML parsing throws, the catch reports the error and returns early, so
                        // the success event is never raised with a half-filled result.
                        this._result = Parameter.LoadFromXmlString<Bradavio.StockManager.Protocol.CmdParameters.V1.UserInfoListParameter>(dg.Data);
                    }
                    catch
                    {
                        client.RaiseOnErr("获取好友资料错误！", this, null);
                        client.RemoveCmd(Sequence);
                        return;
                    }
                    client.RaiseOnGetFriendList("获取好友资料完成", this);
                    client.RemoveCmd(Sequence);
                    break;
                // This code has no handler and the command is not removed, so it keeps waiting for
                // a later reply.
                case 202011:
                    break;
                case 402010:
                    client.RaiseOnErr("获取好友资料错误！", this, null);
                    client.RemoveCmd(Sequence);
                    break;
            }
        }
    }
}
