/*
 * Starts the Windows Forms client on an STA thread and runs the message loop until the frmMain
 * window closes.
 */
using System;
using System.Windows.Forms;

namespace Bradavio.StockManager.Client
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmMain());
        }
    }
}
