/*
 * Handles the server's reply to the first login step. On a SendRndStr reply it stores the
 * server-issued random string and company ID on the client, removes this command by its sequence
 * number, and sends a LoginReqCommand whose password field is derived from that random string.
 * Each listed refusal code ends the attempt through RaiseOnLoinFailed. The constructor fixes the
 * command code to RndStrReq, version V1.
 */
using Bradavio.StockManager.Protocol.Commands;
using Bradavio.StockManager.Protocol;
using Bradavio.StockManager.Protocol.CmdParameters.V1;
using Bradavio.StockManager.Protocol.CmdParameters;

namespace Bradavio.StockManager.Client.Commands
{
    public class RndStrReqCommand : ClientCommand
    {
        public override void ReceiveDatagram(Datagram dg)
        {
            // A null datagram is ignored, and a code not listed in the switch raises no event and
            // leaves this command registered.
            if (dg == null) return;
            switch (dg.Command.Code)
            {
                case CommandCode.SendRndStr:
                    SendRndStrParameter r = null;
                    try
                    {
                        // If the reply data does not load as SendRndStrParameter, login fails at
                        // once and nothing is stored on the client.
                        r = Parameter.LoadFromXmlString<SendRndStrParameter>(dg.Data);
                    }
                    catch
                    {
                        this.client.RaiseOnLoinFailed("服务器响应\"登录请求\"命令参数错误！");
                        return;
                    }
                    this.client.RaiseOnWork("服务器已经接受登录请求");
                    this.client.RndStr = r.RndStr;
                    this.client.CompanyID = r.CompanyID;
                    // The command is removed only after parsing has succeeded, so a malformed
                    // reply leaves it registered.
                    this.client.RemoveCmd(this.Sequence);

                    LoginReqParameter newParam = new LoginReqParameter();
                    newParam.ComputerIdentity = this.client.ComputerIdentity;
                    // RndStr must be stored on the client before this line because the hash reads
                    // it back: Util.MD5 of the password is appended to RndStr and hashed again, so
                    // the request never carries the plain password.
                    newParam.PwdMD5 = Util.MD5(this.client.RndStr + Util.MD5(this.client.Password));

                    LoginReqCommand rgcmd = new LoginReqCommand(newParam, this.client);
                    this.client.RaiseOnWork("正在进行登录验证...");
                    rgcmd.Send();
                    break;
                case CommandCode.UserNotExist:
                    this.client.RaiseOnLoinFailed("服务器拒绝了登录的请求！");
                    break;
                case CommandCode.SerialNoIllegal:
                    this.client.RaiseOnLoinFailed("非法的序列号！");
                    break;
                case CommandCode.SystemHalt:
                    this.client.RaiseOnLoinFailed("服务已冻结，请联系服务提供商。");
                    break;
                case CommandCode.SystemOutDate:
                    this.client.RaiseOnLoinFailed("服务已过期，请联系服务提供商。");
                    break;
                case CommandCode.UserOrPwdIncorret:
                    this.client.RaiseOnLoinFailed("用户名或密码错误，请检查您输入的用户名及密码！");
                    break;
            }
        }

        public RndStrReqCommand(Parameter param, StockManagerClient client)
            : base(param, client)
        {
            this._cmd = CommandFactory.CreateCommand(CommandCode.RndStrReq, CommandVersion.V1);
        }
    }
}
