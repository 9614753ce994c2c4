/*
 * Sets up the shared upload form for supplier stock. It supplies a ComStockFileUpload and the
 * window title, and while rows are checked it copies the thirteenth source column into the
 * accepted row before the base check runs.
 */
using System.Windows;
using Bradavio.StockManager.Client;
using Bradavio.StockManager.Protocol;
using System.Windows.Forms;

namespace JalmeDor
{
    public class frmSupStockUpd : frmUploadBase
    {
        #region 业务变量
        public string CompanyCode = "";//供应商机构号
        #endregion

        public override void InitUploader(ref FileUploader uploader, params object[] paramlist)
        {
            //init object
            uploader = new ComStockFileUpload();
            //初始标题
            this.Text = "供应商库存导入";
            base.InitUploader(ref uploader, paramlist);
        }

        //初数据处理，处理每一行的数据是否合格
        public override void OnCheckRow(object sender, string[] rows, ref string[] rightrow, ref bool bright, ref string errmsg, ref bool bcontinue)
        {
            if (rightrow != null && rightrow.Length==13 && rows.Length >=13 )
            {
                // This runs only when the accepted row has exactly 13 slots and the source row has
                // at least 13 fields. Index 12 is the thirteenth column, so a source row with 12
                // fields leaves the slot as it was.
                rightrow[12] = rows[12];
            }
            base.OnCheckRow(sender, rows, ref rightrow, ref bright, ref errmsg, ref bcontinue);
        }
    }
}
