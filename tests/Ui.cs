using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Bradavio.StockManager.Client;
using Xunit;

namespace Bradavio.StockManager.Tests
{
    /// <summary>
    /// Drives forms on the test's thread: pumps its messages and finds controls by name.
    /// </summary>
    public static class Ui
    {
        public static void Pump(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.ElapsedMilliseconds < 15000, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// A new CSV file of these lines, in the machine's default encoding as the dialogs read it.
        /// </summary>
        public static string Csv(params string[] lines)
        {
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");
            System.IO.File.WriteAllLines(path, lines, System.Text.Encoding.Default);
            return path;
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                Control found = child.Name == name ? child : Find<Control>(child, name);
                if (found != null) return (T)found;
            }
            return null;
        }

        public static Form OpenForm(string name, string text)
        {
            return Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Name == name && f.Text.Contains(text));
        }

        public static void Call(object target, string method, params object[] args)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        /// <summary>
        /// Runs what opens modal dialogs on this thread, answering each message box and keeping
        /// its text; an upload dialog whose button reads 关闭 (and no box open) has the rows of
        /// its error grid kept in listed, each as the filled cells' header=value, then is closed.
        /// </summary>
        public static List<string> Answering(DialogResult answer, Action run, List<string> listed = null)
        {
            List<string> texts = new List<string>();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                Form[] open = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToArray();
                Form box = open.FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box != null)
                {
                    texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
                    box.DialogResult = answer;
                    return;
                }
                foreach (Form dialog in open)
                {
                    Button close = Find<Button>(dialog, "pausebtn");
                    if (close == null || close.Text != "关闭") continue;
                    if (listed != null)
                        listed.AddRange(Find<DataGridView>(dialog, "dataGridView1").Rows.Cast<DataGridViewRow>()
                            .Where(r => !r.IsNewRow).Select(r => string.Join(",", r.Cells.Cast<DataGridViewCell>()
                                .Where(c => !string.IsNullOrEmpty(c.Value as string)).Select(c => c.OwningColumn.HeaderText + "=" + c.Value))));
                    dialog.Close();
                }
            };
            timer.Start();
            run();
            timer.Dispose();
            return texts;
        }

        /// <summary>
        /// frmMain as Program.Main creates it, shown and signed in through its sign-in boxes.
        /// </summary>
        public static frmMain SignIn(string user, string password)
        {
            StandIn.Start();
            frmMain main = new frmMain();
            main.Show();
            Find<TextBox>(main, "txtUserName").Text = user;
            Find<TextBox>(main, "txtPassword").Text = password;
            Find<Button>(main, "btnLogin").PerformClick();
            return main;
        }
    }
}
