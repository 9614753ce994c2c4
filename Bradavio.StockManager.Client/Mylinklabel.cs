/*
 * LinkLabel that turns off double buffering, requests the transparent extended window style and
 * skips background painting, so underlying content shows through.
 */
using System.Windows.Forms;

namespace Bradavio.StockManager.Client
{
    public class Mylinklabel : LinkLabel
    {
        protected override CreateParams CreateParams
        {
            get
            {
                // 禁用窗口层以创建透明层
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer, false);
                CreateParams cParams = base.CreateParams;
                cParams.ExStyle |= 0x00000020; //WS_EX_TRANSPARENT 透明窗口
                return cParams;
            }
        }
        /// <summary>
        /// An empty override means no background is drawn at all.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        } 
    }
}
