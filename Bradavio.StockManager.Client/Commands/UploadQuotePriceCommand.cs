/*
 * Client command that uploads quote prices with request code 106030. On reply 206030 it parses an
 * UploadQuotePriceParameter and raises the quote-upload event; on 406030 it raises an error.
 * Either way it then unregisters itself by Sequence.
 */
using Bradavio.StockManager.Protocol;
using Bradavio.StockManager.Protocol.Commands;
using Bradavio.StockManager.Protocol.CmdParameters;
using Bradavio.StockManager.Protocol.CmdParameters.V1;

namespace Bradavio.StockManager.Client.Commands
{
    /// <summary>
    /// 上传报价信息
    /// </summary>
    public class UploadQuotePriceCommand : ClientCommand
    {
        public override void ReceiveDatagram(Datagram dg)
        {
            if (dg == null) return;
            switch (dg.Command.Code)
            {
                case 206030://上传报价信息成功
                    UploadQuotePriceParameter up = null;
                    try
                    {
                        // A parse failure raises an error and leaves up null. The success event
                        // below still runs and receives that null value.
                        up
                            = Parameter.LoadFromXmlString<
                                UploadQuotePriceParameter>(dg.Data);
                    }
                    catch
                    {
                        client.RaiseOnErr("服务器响应\"上传报价信息\"命令参数错误！"
                            , this, null);
                    }
                    client.RaiseOnUploadQuotePricek("上传报价信息成功", up);
                    client.RemoveCmd(this.Sequence);
                    break;
                case 406030://上传报价信息发生错误
                    client.RaiseOnErr("上传报价信息发生错误！", this, null);
                    // Other reply codes fall through the switch and leave the command pending.
                    client.RemoveCmd(this.Sequence);
                    break;
            }
        }
        public UploadQuotePriceCommand(Parameter param,
            StockManagerClient client)
            :base(param,client)
        {
            this._cmd = CommandFactory.CreateCommand(106030, CommandVersion.V1);
        }
    }
}
