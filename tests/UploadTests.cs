/*
 * Drives the upload dialogs and ICFileUploader directly against the upload service StandIn starts.
 * The tests check counts of imported and rejected rows, the reasons in the error grid, header
 * validation and cancelling. Upload passes a fresh token on each call and lets Ui.Answering answer
 * the dialog's message boxes. ErrorReasons reads the first cell of each grid row, which holds the
 * reason and its row number.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using JalmeDor;
using Xunit;

namespace Bradavio.StockManager.Tests
{
    public class UploadTests
    {
        /// <summary>
        /// The supplier stock field list; WrongHeaderStopsWithTheColumnNames expects it echoed in
        /// the column-name error box.
        /// </summary>
        const string SupplierColumns = "*型号,数量,*品牌,*封装,*年份,进价,定价,包装,*位置,Marking,描述,备注,供应商编码";

        static string Data(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", name);
        }

        /// <summary>
        /// Runs the dialog's upload as the program does, answering its message boxes and keeping
        /// the error grid's rows in listed if the dialog stays open with them.
        /// </summary>
        static List<string> Upload(frmUploadBase dialog, string file, string includeField, DialogResult answer, List<string> listed = null)
        {
            StandIn.Start();
            // Each call gets its own token prefixed with rnd.
            // StockFileImportsThroughTheUploadService shows the stored file name built from the
            // token, an underscore and the local file name.
            return Ui.Answering(answer,
                () => dialog.StartUpload(StandIn.UploaderServer, file, includeField, "rnd" + Guid.NewGuid().ToString("N")), listed);
        }

        static string[] ErrorReasons(Form dialog)
        {
            return Ui.Find<DataGridView>(dialog, "dataGridView1").Rows.Cast<DataGridViewRow>()
                .Where(r => !r.IsNewRow).Select(r => (string)r.Cells[0].Value).ToArray();
        }

        [Fact]
        public void SalesOrderGoodRowsAreImportedAndBadRowsListed()
        {
            // Row numbers count the header as row 1, so the second data row, whose customer is
            // empty, is reported as 第3行.
            string file = Ui.Csv("日期,客户*,型号*,品牌,年份,封装,编码,进价,单价,数量,金额,销售员,备注",
                "2026-01-05,华强电子,LM358,TI,2020,SOP8,C1,0.5,0.8,100,80,张三,",
                "2026-01-06,,NE555,ST,2021,DIP8,C2,0.3,0.6,200,120,张三,",
                "2026-01-07,赛格电子,7805,ON,2019,TO220,C3,0.2,0.4,50,20,李四,加急");
            frmSalesOrderUpd dialog = new frmSalesOrderUpd();
            List<string> listed = new List<string>();

            List<string> boxes = Upload(dialog, file, "日期,客户*,型号*,品牌,年份,封装,编码,进价,单价,数量,金额,销售员,备注,", DialogResult.Yes, listed);

            Assert.Equal("成功导入：2条 异常记录：1条 ", Ui.Find<Label>(dialog, "lblImportCount").Text);
            Assert.Equal(new[] { "第3行 客户不能为空 " }, ErrorReasons(dialog));
            // The listed row leaves out its empty 客户* and 备注 cells.
            Assert.Equal(new[] { "错误信息=第3行 客户不能为空 ,日期=2026-01-06,型号*=NE555,品牌=ST,年份=2021,封装=DIP8,编码=C2,进价=0.3,单价=0.6,数量=200,金额=120,销售员=张三" }, listed);
            Assert.Contains("导入完成！但存在异常记录！", boxes);
        }

        /// <summary>
        /// The .xlsx and .xls workbooks must give the same counts and the same reason.
        /// </summary>
        [Theory]
        [InlineData("supstock.xlsx")]
        [InlineData("supstock.xls")]
        public void SupplierStockFromSpreadsheetsIsImported(string name)
        {
            frmSupStockUpd dialog = new frmSupStockUpd();
            dialog.CompanyCode = "S001";

            Upload(dialog, Data(name), SupplierColumns, DialogResult.Yes);

            Assert.Equal("成功导入：2条 异常记录：1条 ", Ui.Find<Label>(dialog, "lblImportCount").Text);
            Assert.Equal(new[] { "第4行 数量必须为数字 " }, ErrorReasons(dialog));
        }

        [Fact]
        public void WrongHeaderStopsWithTheColumnNames()
        {
            string file = Ui.Csv("型号,数量", "LM358,100");
            frmSupStockUpd dialog = new frmSupStockUpd();

            List<string> boxes = Upload(dialog, file, SupplierColumns, DialogResult.Yes);

            Assert.StartsWith("列名错误，请检查导入的文件！\r\n正确的列名为：*型号,数量,*品牌", boxes[0]);
        }

        [Fact]
        public void DecliningToSendBadRowsCancels()
        {
            string file = Ui.Csv("日期,客户*,型号*", "2026-01-05,华强电子,LM358", "2026-01-06,,NE555");
            frmSalesOrderUpd dialog = new frmSalesOrderUpd();

            // Answering No to the prompt about the one bad row stops the upload and puts the
            // cancelled text in promptlbl.
            List<string> boxes = Upload(dialog, file, "日期,客户*,型号*,", DialogResult.No);

            Assert.Equal("发现1条异常记录，是否继续上传？", boxes[0]);
            Assert.Equal("操作已取消！", Ui.Find<Label>(dialog, "promptlbl").Text);
        }

        [Fact]
        public void StockFileImportsThroughTheUploadService()
        {
            StandIn.Start();
            string file = Ui.Csv("型号*,品牌,年份,封装,数量,进价,定价,包装,描述,备注,位置,Marking,公司编码",
                "LM358,TI,2020,SOP8,100,0.5,0.8,盘装,运放,,A1,M1,C01",
                "NE555,ST,2021,DIP8,x,0.3,0.6,管装,定时器,,A2,M2,C01");
            ICFileUploader uploader = new ICFileUploader();
            uploader.UploaderServer = StandIn.UploaderServer;
            uploader.RndStr = "rnd" + Guid.NewGuid().ToString("N");
            uploader.LocalFilePath = file;
            var errors = new List<string>();
            uploader.OnError += (s, step, errmsg) => errors.Add(errmsg);

            // RunWorkerSync runs the upload on this thread. It should stop at US_IMPORT with the
            // NE555 row, row 3, rejected and its reason ending in a newline.
            uploader.RunWorkerSync(new System.ComponentModel.DoWorkEventArgs(0));

            Assert.Empty(errors);
            Assert.Equal(FileUploader.UploadStep.US_IMPORT, uploader.Step);
            Assert.Equal("第3行 数量必须为数字\n", uploader.GetErrorItem(0)[0]);
            // ImportIC is called on the stored name, RndStr plus an underscore plus the local file
            // name, and returns 1 for the one good row.
            Assert.Equal(1, uploader.WebService.ImportIC(uploader.RndStr + "_" + Path.GetFileName(file), 1, uploader.RndStr));

            // After LocalFilePath is set again, a second run reports one good row and one bad row.
            uploader.LocalFilePath = file;
            uploader.RunWorkerSync(new System.ComponentModel.DoWorkEventArgs(0));

            Assert.Empty(errors);
            Assert.Equal(1, uploader.RightCount);
            Assert.Equal(1, uploader.ErrorCount);
        }
    }
}
