/*
 * Drives the ScriptingObject that frmMain gives its embedded browser page, the way page script
 * would. It uploads stock, customers, suppliers, quotes and sales orders, opens a child window,
 * reads the users and signs out. WithPage signs frmMain in, waits for the friend list and
 * redirects Console.Out into a StringWriter, so each test can check what the StandIn servers
 * printed for every record they received. Count tallies literal occurrences in that output,
 * proving that each good row arrived exactly once and that bad rows never arrived. Ui.Answering
 * answers the modal dialogs the uploads raise, keeping the box texts and the error-grid rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Bradavio.StockManager.Client;
using Bradavio.StockManager.Protocol.CmdParameters;
using Bradavio.StockManager.Protocol.CmdParameters.V1;
using Xunit;

namespace Bradavio.StockManager.Tests
{
    public class ScriptingTests
    {
        /// <summary>
        /// Signs frmMain in and runs the test with the ScriptingObject that frmMain hands its page,
        /// catching what the stand-in servers print meanwhile.
        /// </summary>
        static void WithPage(Action<frmMain, ScriptingObject, StringWriter> test)
        {
            // The previous writer is kept so the finally block can restore it. The capture is
            // wrapped with TextWriter.Synchronized because other threads write to it while the
            // test reads it.
            TextWriter console = Console.Out;
            StringWriter printed = new StringWriter();
            Console.SetOut(TextWriter.Synchronized(printed));
            frmMain main = Ui.SignIn("zhang", "123456");
            try
            {
                // Both friends must be loaded, so sign-in is complete before the page object is
                // used.
                Ui.Pump(() => Ui.Find<ListBox>(main, "lstFriends").Items.Count == 2);
                test(main, (ScriptingObject)main.InnerBrowser.ObjectForScripting, printed);
            }
            finally
            {
                main.Close();
                Console.SetOut(console);
            }
        }

        static int Count(StringWriter printed, string text)
        {
            // Regex.Escape makes the text match literally, so the quotes and other regex
            // characters in a record count as plain characters.
            return Regex.Matches(printed.ToString(), Regex.Escape(text)).Count;
        }

        [Fact]
        public void StockRowsReachTheServerOnceEachAndBadRowsAreListed()
        {
            // The file's header lacks the asterisk, while the field list passed to UploadStock
            // marks 型号 with one.
            const string columns = "型号,品牌,年份,封装,数量,进价,定价,包装,描述,备注,位置,Marking";
            List<string> lines = new List<string> { columns };
            // Twelve rows, M01 to M12. M07 has a non-numeric quantity and M09 a non-numeric price,
            // so ten rows should be sent and two listed.
            for (int i = 1; i <= 12; i++)
                lines.Add("M" + i.ToString("00") + ",TI,2025,SOP8," + (i == 7 ? "多" : "100") + ",0.5," + (i == 9 ? "面议" : "0.8") + ",盘装,运放,现货,A1,MK");
            // Index 4 counts the header, so the blank line sits between M03 and M04; it must be
            // skipped without being reported.
            lines.Insert(4, "");
            string file = Ui.Csv(lines.ToArray());
            WithPage((main, page, printed) =>
            {
                List<string> listed = new List<string>();
                // OK answers every box. Each error-grid row lands in listed with the failure
                // reason first, followed only by its filled cells.
                Ui.Answering(DialogResult.OK, () => page.UploadStock(file, columns.Replace("型号", "型号*"), "", ""), listed);

                foreach (int i in Enumerable.Range(1, 12).Where(i => i != 7 && i != 9))
                    Assert.Equal(1, Count(printed, "库存: M" + i.ToString("00") + " TI"));
                Assert.Equal(0, Count(printed, "M07") + Count(printed, "M09"));
                Assert.Equal(new[] {
                    "失败原因=数量必须为数字,型号=M07,品牌=TI,年份=2025,封装=SOP8,数量=多,进价=0.5,定价=0.8,包装=盘装,描述=运放,备注=现货,位置=A1,Marking=MK",
                    "失败原因=定价必须为数字,型号=M09,品牌=TI,年份=2025,封装=SOP8,数量=100,进价=0.5,定价=面议,包装=盘装,描述=运放,备注=现货,位置=A1,Marking=MK" }, listed);
            });
        }

        [Fact]
        public void CleanStockUploadEndsWithItsBoxAndFreesTheMainForm()
        {
            // Five columns and all twelve rows valid, so the upload should end with a single
            // completion box.
            List<string> lines = new List<string> { "型号,品牌,年份,数量,定价" };
            for (int i = 1; i <= 12; i++) lines.Add("M" + i.ToString("00") + ",TI,2025,100,0.8");
            string file = Ui.Csv(lines.ToArray());
            WithPage((main, page, printed) =>
            {
                List<string> boxes = Ui.Answering(DialogResult.OK, () => page.UploadStock(file, "型号*,品牌,年份,数量,定价", "", ""));

                foreach (int i in Enumerable.Range(1, 12))
                    Assert.Equal(1, Count(printed, "库存: M" + i.ToString("00") + " TI 2025"));
                Assert.Equal(new[] { "导入完成！" }, boxes);
                // The main form is enabled again once the upload has finished.
                Assert.True(main.Enabled);
            });
        }

        [Fact]
        public void CleanCustomerUploadEndsWithItsBoxAndFreesTheMainForm()
        {
            string customers = Ui.Csv("编码,名称,地址", "C01,华强电子,深圳", "C02,赛格电子,深圳");
            WithPage((main, page, printed) =>
            {
                // With true the rows print as 客户 records; with false, as in
                // CustomersAndQuotesAreSent, they print as 供应商 records.
                List<string> boxes = Ui.Answering(DialogResult.OK, () => page.UploadCustomer(customers, "", true, ""));

                Assert.Equal(1, Count(printed, "zhang 客户: C01 华强电子"));
                Assert.Equal(1, Count(printed, "zhang 客户: C02 赛格电子"));
                Assert.Equal(new[] { "导入完成！" }, boxes);
                Assert.True(main.Enabled);
            });
        }

        [Fact]
        public void SupplierStockAndSalesOrdersImportThroughTheUploadService()
        {
            // The second order's model has doubled quotes inside a quoted field, and the server is
            // expected to print them back in the same CSV quoting.
            string orders = Ui.Csv("日期,客户*,型号*,备注", "2026-01-05,华强电子,LM358,", "2026-01-06,赛格电子,\"NE555 \"\"DIP\"\"\",加急");
            WithPage((main, page, printed) =>
            {
                // Yes answers the prompt about the one bad row in the workbook. The expected boxes
                // are that prompt, the completion with errors, then the plain completion of the
                // sales orders.
                List<string> boxes = Ui.Answering(DialogResult.Yes, () =>
                {
                    page.UploadStock(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "supstock.xlsx"),
                        "*型号,数量,*品牌,*封装,*年份,进价,定价,包装,*位置,Marking,描述,备注,供应商编码", "S001", "");
                    page.UploadSalesOrder(orders, "日期,客户*,型号*,备注", "");
                });

                Assert.Equal(new[] { "发现1条异常记录，是否继续上传？", "导入完成！但存在异常记录！", "导入完成！" }, boxes);
                Assert.Equal(1, Count(printed, "ic: \"LM358\""));
                Assert.Equal(1, Count(printed, "salesorder: \"2026-01-06\",\"赛格电子\",\"NE555 \"\"DIP\"\"\""));
                // The note column reaches the server quoted and followed by a comma.
                Assert.Equal(1, Count(printed, "\"加急\","));
            });
        }

        [Fact]
        public void CustomersAndQuotesAreSent()
        {
            // C02 has an empty name and is preceded by a blank line; only C01 and C03 should be
            // sent.
            string customers = Ui.Csv("编码,名称,地址", "C01,华强电子,深圳", "C02,,深圳", "", "C03,赛格电子,深圳");
            string quotes = Ui.Csv("型号,品牌,数量,报价", "LM358,TI,100,0.85", "", "NE555,ST,200,0.6");
            WithPage((main, page, printed) =>
            {
                List<string> listed = new List<string>();
                Ui.Answering(DialogResult.OK, () => page.UploadCustomer(customers, "", false, ""), listed);
                // UploadQuotePrice reports through frmMain's status label rather than a box, so
                // messages are pumped until the count of two appears; the blank line is not
                // counted.
                page.UploadQuotePrice(quotes, "PModel,PProductor,PQuantity,PQuotePrice", "");
                Ui.Pump(() => Ui.Find<Label>(main, "lblStatus").Text == "上传报价信息成功：2条");

                Assert.Equal(1, Count(printed, "zhang 供应商: C01 华强电子"));
                Assert.Equal(1, Count(printed, "zhang 供应商: C03 赛格电子"));
                // The failed row lists only its filled cells, so the empty name column does not
                // appear.
                Assert.Equal(new[] { "失败原因=公司名称不能为空,编码=C02,地址=深圳" }, listed);
                Assert.Equal(1, Count(printed, "zhang 报价: NE555 ST 200 0.6"));
            });
        }

        [Fact]
        public void ChildWindowsPassCallsUpToTheMainForm()
        {
            string quotes = Ui.Csv("型号,报价", "LM358,0.85");
            WithPage((main, page, printed) =>
            {
                // OpenWindow shows a frmWithBrowser child titled 报价. Calling UploadQuotePrice on
                // the child's own scripting object is expected to update the main form's status
                // label, whose form is the child's ParentScriptingControl.
                page.OpenWindow("报价", "/Quote.aspx", 400, 300, false, true, true, true, false);
                frmWithBrowser child = (frmWithBrowser)Ui.OpenForm("frmWithBrowser", "报价");
                ((ScriptingObject)child.InnerBrowser.ObjectForScripting).UploadQuotePrice(quotes, "PModel,PQuotePrice", "");

                Ui.Pump(() => Ui.Find<Label>(main, "lblStatus").Text == "上传报价信息成功：1条");
                Assert.Same(main, child.ParentScriptingControl);
                child.Close();
            });
        }

        [Fact]
        public void PageSeesTheUsersAndCanSignOut()
        {
            WithPage((main, page, printed) =>
            {
                // GetCurrentUser and GetUsers_Shell return XML strings that load as UserInfo and
                // UserInfoListParameter.
                UserInfo self = Parameter.LoadFromXmlString<UserInfo>(page.GetCurrentUser());
                UserInfoListParameter friends = Parameter.LoadFromXmlString<UserInfoListParameter>(page.GetUsers_Shell());

                Assert.Equal("zhang", self.UserName);
                Assert.Equal(new[] { "li", "wang" }, friends.Users.Select(u => u.UserName).ToArray());

                // The assertions run without pumping, so LogOut must restore the sign-in panel
                // synchronously.
                page.LogOut();
                Assert.True(Ui.Find<Panel>(main, "panLogin").Visible);
                Assert.False(Ui.Find<ListBox>(main, "lstFriends").Visible);
            });
        }
    }
}
