/*
 * Sends the login request, command 101010 in version 1, and handles the server's reply. A success
 * reply is parsed into LoginSuccParameter and its user fields are copied onto the client. Logined
 * is then set, OnLogin is raised and a FriendListReqCommand is sent at once. Each listed failure
 * code raises OnLoinFailed with its own message.
 */
using System;
using Bradavio.StockManager.Protocol.CmdParameters;
using Bradavio.StockManager.Protocol.CmdParameters.V1;
using Bradavio.StockManager.Protocol.Commands;
using Bradavio.StockManager.Protocol;

namespace Bradavio.StockManager.Client.Commands
{
    public class LoginReqCommand : ClientCommand
    {
        public LoginReqCommand(Parameter param, StockManagerClient client)
            : base(param, client)
        {
            _cmd = CommandFactory.CreateCommand(101010, CommandVersion.V1);
        }

        public override void ReceiveDatagram(Datagram dg)
        {
            // A null datagram returns before RemoveCmd, so the command is left as it was.
            if (dg == null)
            {
                return;
            }
            switch (dg.Command.Code)
            {
                case 201010:
                    LoginSuccParameter lsParam = null;
                    // If the data cannot be parsed, the early return skips both the client updates
                    // and the RemoveCmd at the end.
                    try
                    {
                        lsParam = Parameter.LoadFromXmlString<LoginSuccParameter>(dg.Data);
                    }
                    catch (System.Exception)
                    {
                        client.RaiseOnLoinFailed("服务器响应\"登录验证\"命令参数错误！");
                        return;
                    }

                    client.UserID = lsParam.UserID;
                    client.RealName = lsParam.RealName;
                    client.UseBeginTime = lsParam.UseBeginTime;
                    client.UseEndTime = lsParam.UseEndTime;
                    client.Logined = true;

                    client.RaiseOnLogin("已经登录到服务器");

                    client.RemoveCmd(Sequence);

                    // Built with a null parameter, so its datagram carries an empty XML body. The
                    // friend list is requested only after a successful login.
                    FriendListReqCommand cmd = new FriendListReqCommand(null, client);

                    cmd.Send();

                    break;
                case CommandCode.UserOrPwdIncorret:
                    this.Client.RaiseOnLoinFailed("用户名或密码错误，请检查您输入的用户名及密码！");
                    break;
                case 401011:
                    this.Client.RaiseOnLoinFailed("此帐号不能在此计算机上登录！\r\n请与管理员联系。");
                    break;
                case 401012:
                    this.Client.RaiseOnLoinFailed("登录时段非法，您现在不能登录！");
                    break;
                case 401013:
                    this.Client.RaiseOnLoinFailed("此帐号已经被禁用，您现在不能登录！");
                    break;
            }
            // A failure reply ends the command too.
            client.RemoveCmd(Sequence);
        }
    }
}
