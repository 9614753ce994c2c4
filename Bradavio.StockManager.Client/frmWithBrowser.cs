/*
 * Hosts a WebBrowser whose page can call back into the application through the IScriptingControl
 * members. The page reaches them once SetScriptObject assigns the browser's ObjectForScripting,
 * which page script reads as window.external. SetCaption is handled here, and every other
 * interface call is forwarded to ParentScriptingControl. When no parent is set, actions do nothing
 * and getters return an empty string. InvokeScript works the other way, calling a function defined
 * in the loaded page. If DoRefresh is set, showing the form triggers one full page refresh after
 * 500 ms.
 */
using System;
using System.Windows.Forms;
using Bradavio.StockManager.Protocol;
using Bradavio.StockManager.Protocol.CmdParameters.V1;
using System.Runtime.InteropServices;
namespace Bradavio.StockManager.Client
{
    public partial class frmWithBrowser : Form, IScriptingControl
    {
        /// <summary>
        /// Generated once per instance and exposed read-only through ID.
        /// </summary>
        private Guid _id = System.Guid.NewGuid();
        public frmWithBrowser()
        {
            InitializeComponent();
        }
        #region public property

        public Guid ID
        {
            get { return _id; }
        }
        public System.Windows.Forms.WebBrowser InnerBrowser
        {
            get { return this.browser; }
        }

        /// <summary>
        /// Receiver of forwarded script calls. While it is null, page actions are silently dropped.
        /// </summary>
        private IScriptingControl _parentScriptingControl;
        public IScriptingControl ParentScriptingControl
        {
            get
            {
                return _parentScriptingControl;
            }
            set
            {
                _parentScriptingControl = value;
            }
        }
        #endregion


        #region public methods
        /// <summary>
        /// 执行脚本
        /// </summary>
        /// <param name="scriptName">脚本名</param>
        /// <param name="args">该脚本需要的参数</param>
        /// <returns>脚本执行的返回值</returns>
        public string InvokeScript(string scriptName, object[] args)
        {
            // Document is null before any page is loaded, so this returns an empty string instead
            // of calling into the page.
            if (browser.Document != null)
            {
                Object o = browser.Document.InvokeScript(scriptName, args);
                // A script returning nothing also yields an empty string, so callers always get a
                // non-null string.
                return (o == null) ? "" : o.ToString();
            }
            else
                return "";

        }
        public void CloseByScript()
        {
            this.Close();
        }
        public void SetScriptObject(ScriptingObject so)
        {
            this.browser.ObjectForScripting = so;
        }
        #endregion

        #region IScriptingControl implements

        /// <summary>
        /// Each forwarding member checks for a parent on every call, because the parent can be
        /// assigned or cleared at any time through the property setter.
        /// </summary>
        public void UploadStock(string filePath, string includeField, string code, string backUrl)
        {
            if (this.ParentScriptingControl != null)
                this.ParentScriptingControl.UploadStock(filePath, includeField, code, backUrl);
        }
        public void UploadCustomer(string filePath, string includeField, bool isCustomer, string backUrl)
        {
            if (this.ParentScriptingControl != null)
                this.ParentScriptingControl.UploadCustomer(filePath, includeField, isCustomer, backUrl);
        }
        public void UploadQuotePrice(string filePath, string includeField, string backUrl)
        {
            if (this.ParentScriptingControl != null)
                this.ParentScriptingControl.UploadQuotePrice(filePath, includeField, backUrl);
        }
        public void UploadSalesOrder(string filePath, string includeField, string backUrl)
        {
            if (this.ParentScriptingControl != null)
                this.ParentScriptingControl.UploadSalesOrder(filePath, includeField, backUrl);
        }
        public void LogOut()
        {
            if (this.ParentScriptingControl != null)
                this.ParentScriptingControl.LogOut();
        }

        /// <summary>
        /// This forwards a window name to the parent and is unrelated to the user32 ShowWindow
        /// imported by the notify form.
        /// </summary>
        public void ShowWindow(string windowname)
        {
            if(this.ParentScriptingControl != null)
                this.ParentScriptingControl.ShowWindow(windowname);
        }
        /// <summary>
        /// The only interface member handled locally. It sets this form's title bar from page
        /// script.
        /// </summary>
        public void SetCaption(string s)
        {
            this.Text = s;
        }

        public string GetUsers_Shell()
        {
            if (this.ParentScriptingControl != null)
            {
               return this.ParentScriptingControl.GetUsers_Shell();
            }
            else
                return string.Empty;

        }

        public string GetCurrentUser()
        {
            if (this.ParentScriptingControl != null)
            {
                return this.ParentScriptingControl.GetCurrentUser();
            }
            else
                return string.Empty;
        }


        public void Setresult(object value)
        {
            if (this.ParentScriptingControl != null)
            {
                this.ParentScriptingControl.Setresult(value);
            }
        }


        /// <summary>
        /// Without a parent, an empty string is returned as the object, so the page sees a string
        /// rather than null.
        /// </summary>
        public object GetResult()
        {
            if (this.ParentScriptingControl != null)
            {
                return this.ParentScriptingControl.GetResult();
            }
            else
                return string.Empty;
        }


        public object GetLastRequestInfo()
        {
            if (this.ParentScriptingControl != null)
            {
                return this.ParentScriptingControl.GetLastRequestInfo();
            }
            else
                return string.Empty;
        }
        #endregion

        private void browser_NewWindow(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling stops links or scripts from opening a separate browser window, so such
            // navigations are dropped.
            e.Cancel = true;
        }
        bool _Refresh;
        /// <summary>
        /// Must be set before the form is shown, because only the Shown handler reads it.
        /// </summary>
        public bool DoRefresh
        {
            get { return _Refresh; }
            set { _Refresh = value; }
        }
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern bool SendMessage(IntPtr hwnd, int imsg,
                        int wParam, int lParam);

        private void frmWithBrowser_Shown(object sender, EventArgs e)
        {
            // The timer interval is 500 ms from the designer, so the refresh happens half a second
            // after the form appears.
            if (_Refresh)
                timer1.Enabled = true;

        }

        private void frmWithBrowser_Load(object sender, EventArgs e)
        {

        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // A complete refresh reloads the page instead of using cached content. Disabling the
            // timer afterwards makes this a single refresh.
            browser.Refresh(WebBrowserRefreshOption.Completely);
            timer1.Enabled = false;
        }
    }
}
