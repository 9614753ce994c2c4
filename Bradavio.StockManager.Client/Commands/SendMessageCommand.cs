/*
 * Client command that sends a message with request code 103000 and turns the server's reply into
 * one client event. Reply 203000 reports forwarding, 403000 reports that the message was stored
 * for an offline friend, and 403004 reports a send error.
 */
using Bradavio.StockManager.Protocol;
using Bradavio.StockManager.Protocol.Commands;
using Bradavio.StockManager.Protocol.CmdParameters;

namespace Bradavio.StockManager.Client.Commands
{
    public class SendMessageCommand : ClientCommand
    {
        //处理服务端的发送消息
        public override void ReceiveDatagram(Datagram dg)
        {
            if (dg == null) return;
            switch (dg.Command.Code)
            {
                //-----------------------------发送消息-----------------

                #region
                case 203000:
                    client.RaiseOnWork("服务器转发消息成功");
                    // Each handled reply unregisters the command by its Sequence. A code not
                    // listed leaves it pending, and a null datagram is ignored.
                    client.RemoveCmd(this.Sequence);
                    break;
                #endregion
                #region
                case 403000:
                    // The command itself is passed, so handlers can tell which send the event
                    // refers to.
                    client.RaiseOnOffMsgSaved("好友不在线，已经储存消息未离线留言！",this);
                    client.RemoveCmd(this.Sequence);
                    break;
                #endregion
                #region
                case 403004:
                    client.RaiseOnSendMsgErr("发送消息错误，未能发送成功！",this);
                    client.RemoveCmd(this.Sequence);
                    break;
                #endregion

                //-----------------------------发送消息------------------
                    
            }
        }

        public SendMessageCommand(Parameter param,
            StockManagerClient client)
            :base(param,client)
        {
            this._cmd = CommandFactory.CreateCommand(103000, CommandVersion.V1);
        }
    }
}
