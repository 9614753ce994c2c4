/*
 * Client command that uploads stock with request code 106000. On reply 206000 it parses an
 * UploadStockParameter and raises the stock-upload event; on 406000 it raises an error. Both
 * branches remove the command by Sequence.
 */
using Bradavio.StockManager.Protocol;
using Bradavio.StockManager.Protocol.Commands;
using Bradavio.StockManager.Protocol.CmdParameters.V1;
using Bradavio.StockManager.Protocol.CmdParameters;

namespace Bradavio.StockManager.Client.Commands
{
    /// <summary>
    /// 上传库存
    /// </summary>
    public class UploadStockCommand : ClientCommand
    {
        public override void ReceiveDatagram(Datagram dg)
        {
            if (dg == null) return;
            switch (dg.Command.Code)
            {
                case 206000://上传库存成功
                    UploadStockParameter up = null;
                    try
                    {
                        // If parsing fails, the error event fires first and up remains null. The
                        // stock-upload event is still raised with null.
                        up
                            = Parameter.LoadFromXmlString<
                                UploadStockParameter>(dg.Data);
                    }
                    catch
                    {
                        client.RaiseOnErr("服务器响应\"上传库存\"命令参数错误！"
                            , this, null);
                    }
                    client.RaiseOnUploadStock("上传库存成功",up);
                    client.RemoveCmd(this.Sequence);
                    break;
                case 406000://上传库存发生错误
                    client.RaiseOnErr("上传库存发生错误！", this, null);
                    // No default branch exists, so unlisted codes keep the command registered.
                    client.RemoveCmd(this.Sequence);
                    break;
            }
        }
        public UploadStockCommand(Parameter param,
            StockManagerClient client)
            :base(param,client)
        {
            this._cmd = CommandFactory.CreateCommand(106000, CommandVersion.V1);
        }
    }
}
