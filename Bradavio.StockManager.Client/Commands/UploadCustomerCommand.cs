/*
 * Client command that uploads customer data with request code 106020 and handles two replies. On
 * 206020 it parses the returned UploadCustomerParameter and raises the upload event; on 406020 it
 * raises an error. Both cases unregister the command by Sequence.
 */
using Bradavio.StockManager.Protocol;
using Bradavio.StockManager.Protocol.Commands;
using Bradavio.StockManager.Protocol.CmdParameters;
using Bradavio.StockManager.Protocol.CmdParameters.V1;

namespace Bradavio.StockManager.Client.Commands
{
    /// <summary>
    /// 上传用户信息
    /// </summary>
    public class UploadCustomerCommand : ClientCommand
    {
        public override void ReceiveDatagram(Datagram dg)
        {
            if (dg == null) return;
            switch (dg.Command.Code)
            {
                case 206020://上传用户信息成功
                    UploadCustomerParameter up = null;
                    try
                    {
                        // When the XML fails to parse, the error is raised but up stays null, and
                        // the upload event below still fires with that null parameter. Handlers
                        // must accept it.
                        up
                            = Parameter.LoadFromXmlString<
                                UploadCustomerParameter>(dg.Data);
                    }
                    catch
                    {
                        client.RaiseOnErr("服务器响应\"上传用户信息\"命令参数错误！"
                            , this, null);
                    }
                    client.RaiseOnUploadCustomer("上传用户信息成功", up);
                    client.RemoveCmd(this.Sequence);
                    break;
                case 406020://上传用户信息发生错误
                    client.RaiseOnErr("上传用户信息发生错误！", this, null);
                    // Any other reply code leaves the command registered.
                    client.RemoveCmd(this.Sequence);
                    break;
            }
        }
        public UploadCustomerCommand(Parameter param,
            StockManagerClient client)
            :base(param,client)
        {
            this._cmd = CommandFactory.CreateCommand(106020, CommandVersion.V1);
        }
    }
}
