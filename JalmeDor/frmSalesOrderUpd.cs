/*
 * Sets up the upload form for sales orders: it swaps in a sales-order uploader with compression
 * off, sets the title, then runs the base setup.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace JalmeDor
{
    public class frmSalesOrderUpd : frmUploadBase
    {
        public override void InitUploader(ref FileUploader uploader, params object[] paramlist)
        {
            // Because the parameter is ref, the caller gets this new instance back, and any
            // uploader passed in is discarded.
            uploader = new SalesOrderFileUpload();
            uploader.CompressFile = false;

            this.Text = "销售单导入";
            // This runs last so the base setup works on the replaced uploader with its compression
            // already turned off.
            base.InitUploader(ref uploader, paramlist);

        }
    }
}
