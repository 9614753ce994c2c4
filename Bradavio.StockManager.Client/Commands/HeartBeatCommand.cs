/*
 * Client command for the heartbeat exchange. The constructor builds request command 106010.
 * ReceiveDatagram handles reply 206010: it copies UseBeginTime and UseEndTime from the reply into
 * the client, raises the company-status event, reports the heartbeat as done and unregisters
 * itself by Sequence.
 */
using Bradavio.StockManager.Protocol.CmdParameters;
using Bradavio.StockManager.Protocol.CmdParameters.V1;
using Bradavio.StockManager.Protocol;
using Bradavio.StockManager.Protocol.Commands;

namespace Bradavio.StockManager.Client.Commands
{
    public class HeartBeatCommand : ClientCommand
    {
        public override void ReceiveDatagram(Datagram dg)
        {
            if (dg == null) return;
            switch (dg.Command.Code)
	        {
                case 206010://发送客服端公司状态
                    HeartBeatParameter hb = null;
                    try
                    {
                        // If the reply XML fails to parse, the two times are not copied and the
                        // company-status event is skipped; only the error is raised.
                        hb
                            = Parameter.LoadFromXmlString<
                                HeartBeatParameter>(dg.Data);
                        client.UseBeginTime = hb.UseBeginTime;
                        client.UseEndTime = hb.UseEndTime;
                        client.RaiseOnCompanyStatus("", hb);
                    }
                    catch 
                    {
                        client.RaiseOnErr("服务器响应\"登录验证\"命令参数错误！", this, null);
                    }
                    //客户端接受到心跳 则无论什么样的心跳客户端执行成功这个事件
                    client.RaiseOnWork("心跳成功");
                    // Removing by Sequence ends the pending command. A reply with any other code
                    // leaves it registered.
                    client.RemoveCmd(this.Sequence);
                    break;
                
	        }
        }
        public HeartBeatCommand(Parameter param,
            StockManagerClient client):base(param,client)
        {
            this._cmd = CommandFactory.CreateCommand(106010, CommandVersion.V1);
        }
    }
}
