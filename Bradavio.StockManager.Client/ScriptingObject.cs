/*
 * Exposes methods to script running in an embedded browser page and routes them to the hosting
 * window through IScriptingControl. Each instance wraps one control, an optional parent control
 * and the web host string, and the constructor registers the instance on its control. OpenWindow
 * either hands matching URLs to the shell or opens a new frmWithBrowser with its own
 * ScriptingObject whose parent is this control, tracking the form by ID in childControls until it
 * closes. Result and request-info calls fall back to the parent when the own control throws, and
 * script calls can be routed to the parent or to a tracked child by GUID.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;


namespace Bradavio.StockManager.Client
{
    /// <summary>
    /// ComVisible makes the public members callable through COM, which is how a browser script host
    /// reaches this object.
    /// </summary>
    [ComVisible(true)]
    public class ScriptingObject
    {

        /// <summary>
        /// Win32 ShellExecute; OpenWindow calls it with the "Open" verb and show command 1 to hand
        /// a URL to the system's default handler.
        /// </summary>
        [DllImport("shell32.dll")]
        public static extern int ShellExecute(IntPtr hwnd, StringBuilder lpszOp,
           StringBuilder lpszFile, StringBuilder lpszParams, StringBuilder lpszDir,
           int FsShowCmd);

        private string _webHost;

        public string WebHost { get { return _webHost; } }

        public bool NotNull
        {
            get { return true; }
        }

        public void LogOut()
        {
            ScriptingControl.LogOut();
        }

        private IScriptingControl _scriptingControl;

        public IScriptingControl ScriptingControl { get { return _scriptingControl; } }

        private IScriptingControl _parentScriptingControl;

        public IScriptingControl ParentScriptingControl { get { return _parentScriptingControl; } }

        /// <summary>
        /// Used for child windows. The parent is stored and also pushed onto the wrapped control,
        /// so scriptingContorl must be non-null here even though the chained constructor accepts
        /// null.
        /// </summary>
        public ScriptingObject(IScriptingControl scriptingContorl, IScriptingControl parentScriptingControl, string webHost)
            : this(scriptingContorl, webHost)
        {
            this._parentScriptingControl = parentScriptingControl;
            this.ScriptingControl.ParentScriptingControl = parentScriptingControl;
        }

        /// <summary>
        /// Browser forms opened by OpenWindow, keyed by the form's ID. InvokeChildScritp looks
        /// entries up with a parsed Guid, and the close handler removes them.
        /// </summary>
        private Hashtable childControls = new Hashtable();

        public ScriptingObject(IScriptingControl scriptingContorl, string webHost)
        {

            this._scriptingControl = scriptingContorl;
            this._webHost = webHost;

            // A null control is allowed; the object is then built without registering itself.
            if (this.ScriptingControl != null)
                this.ScriptingControl.SetScriptObject(this);
        }

        public void OpenWindow(string caption, string urlStr, int width, int height, bool isDialog, bool canResize, bool canMaximize, bool canMinimize, bool topMost)
        {
            if (urlStr.ToLower().IndexOf("Search.Aspx".ToLower()) >= 0)
            {
                string webUrl = GetWebUrl("http://" + this.WebHost + urlStr);
                if (webUrl == null) return;
                ShellExecute(IntPtr.Zero, new StringBuilder("Open"), new StringBuilder(webUrl), new StringBuilder(""), new StringBuilder(""), 1);
                return;
            }
            // A URL containing the fixed host substring after its first character is taken as
            // already absolute and opened by the shell once GetWebUrl accepts it.
            if (urlStr.ToLower().IndexOf("bradavio.example/") > 0)
            {
                string webUrl = GetWebUrl(urlStr);
                if (webUrl == null) return;
                ShellExecute(IntPtr.Zero, new StringBuilder("Open"), new StringBuilder(webUrl), new StringBuilder(""), new StringBuilder(""), 1);
                return;
            }
            // Otherwise a new browser form is made. Its ScriptingObject takes this control as
            // parent, so InvokeParentScript from that page reaches this window.
            frmWithBrowser browserForm = new frmWithBrowser();
            ScriptingObject browserScriptObject = new ScriptingObject(browserForm, this.ScriptingControl, this.WebHost);
            browserForm.Text = caption;
            browserForm.Width = width;
            browserForm.Height = height;
            browserForm.FormBorderStyle = canResize ? FormBorderStyle.Sizable : FormBorderStyle.FixedSingle;
            browserForm.MinimizeBox = canMinimize;
            browserForm.MaximizeBox = canMaximize;
            browserForm.TopMost = topMost;
            // The close handler is attached before the form is tracked, so a closed form leaves
            // childControls under the same ID it was added with.
            browserForm.FormClosed += new FormClosedEventHandler(browserForm_FormClosed);
            this.childControls.Add(browserForm.ID, browserForm);
            browserForm.StartPosition = FormStartPosition.CenterScreen;
            browserForm.InnerBrowser.Navigate("http://" + this.WebHost + urlStr);
            if (isDialog)
            {
                // For dialogs whose combined host and path contains "out" after the first
                // character, DoRefresh is set before showing.
                if ((this.WebHost + urlStr).ToLower().IndexOf("out") > 0)
                    browserForm.DoRefresh = true;

                // ShowDialog blocks until the dialog closes, while Show returns at once.
                browserForm.ShowDialog();
            }
            else
                browserForm.Show();
        }

        private static string GetWebUrl(string urlStr)
        {
            Uri uri;
            if (!Uri.TryCreate(urlStr, UriKind.Absolute, out uri)) return null;
            if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps) return null;
            return uri.AbsoluteUri;
        }

        /// <summary>
        /// Any exception from the own control, including one from a null control, is swallowed and
        /// the value goes to the parent instead; with no parent the value is dropped.
        /// </summary>
        public void Setresult(object value)
        {
            try
            {
                this._scriptingControl.Setresult(value);
            }
            catch
            {
                if (this._parentScriptingControl != null)
                {
                    this._parentScriptingControl.Setresult(value);
                }
            }
        }

        /// <summary>
        /// Same fallback as Setresult, returning an empty string when the own control throws and
        /// there is no parent.
        /// </summary>
        public object GetResult()
        {
            try
            {
                return this._scriptingControl.GetResult();
            }
            catch
            {
                if (this._parentScriptingControl != null)
                {
                    return this._parentScriptingControl.GetResult();
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Follows the same fallback as GetResult.
        /// </summary>
        public object GetLastRequestInfo()
        {
            try
            {
                return this._scriptingControl.GetLastRequestInfo();
            }
            catch
            {
                if (this._parentScriptingControl != null)
                {
                    return this._parentScriptingControl.GetLastRequestInfo();
                }
                return string.Empty;
            }
        }

        public void OpenSetup(string Wname)
        {
            this._scriptingControl.ShowWindow(Wname);
        }

        /// <summary>
        /// The sender is the tracked form registered in OpenWindow. It is cast to IScriptingControl
        /// to remove its entry by ID, and then its browser is disposed.
        /// </summary>
        private void browserForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.childControls.Remove(((IScriptingControl)sender).ID);
            ((IScriptingControl)sender).InnerBrowser.Dispose();
            sender = null;
            GC.Collect();
        }

        public void SetCaption(string s)
        {
            if (ScriptingControl == null) return;
            this.ScriptingControl.SetCaption(s);
        }

        /// <summary>
        /// Unlike the result methods, this uses the parent only when the own control is null, not
        /// when it throws.
        /// </summary>
        public string GetUsers_Shell()
        {
            if (this.ScriptingControl != null) return this.ScriptingControl.GetUsers_Shell();
            if (this._parentScriptingControl != null) return this._parentScriptingControl.GetUsers_Shell();
            return string.Empty;
        }

        public string GetCurrentUser()
        {
            if (this.ScriptingControl != null) return this.ScriptingControl.GetCurrentUser();
            if (this._parentScriptingControl != null) return this._parentScriptingControl.GetCurrentUser();
            return string.Empty;
        }

        public void CloseWindow()
        {
            if (this.ScriptingControl == null) return;

            // Closes this window first, then each child still tracked in childControls.
            this.ScriptingControl.CloseByScript();

            foreach (IScriptingControl childScriptingControl in this.childControls.Values)
            {
                childScriptingControl.CloseByScript();
            }
            GC.Collect();
        }

        public string InvokeParentScript(string scriptName, string args)
        {
            if (ParentScriptingControl == null) return "";
            return ParentScriptingControl.InvokeScript(scriptName, args);
        }

        public string InvokeParentScriptNoParameter(string scriptName)
        {
            if (ParentScriptingControl == null) return "";
            return ParentScriptingControl.InvokeScript(scriptName);
        }

        /// <summary>
        /// With a parent, blocks the calling thread for delay milliseconds before invoking the
        /// parent's script; without one it returns an empty string at once.
        /// </summary>
        public string DelayRunScript(int delay, string scriptname)
        {
            if (ParentScriptingControl == null) return "";
            Thread.Sleep(delay);
            return ParentScriptingControl.InvokeScript(scriptname);
        }

        public string InvokeChildScritp(string controlID, string scriptName, string args)
        {
            // An unparsable controlID leaves guid empty, so a bad ID, the empty Guid and an
            // untracked ID all return an empty string.
            Guid guid = Guid.Empty;
            try
            {
                guid = new Guid(controlID);
            }
            catch
            {
            }

            if (guid == Guid.Empty) return "";
            IScriptingControl childScriptingControl = this.childControls[guid] as IScriptingControl;
            if (childScriptingControl == null) return "";

            return childScriptingControl.InvokeScript(scriptName, args);
        }

        public string InvokeChildScritpNoParameter(string controlID, string scriptName)
        {
            // Uses the same lookup as InvokeChildScritp, but calls the script without arguments.
            Guid guid = Guid.Empty;
            try
            {
                guid = new Guid(controlID);
            }
            catch
            {
            }

            if (guid == Guid.Empty) return "";
            IScriptingControl childScriptingControl = this.childControls[guid] as IScriptingControl;
            if (childScriptingControl == null) return "";

            return childScriptingControl.InvokeScript(scriptName);
        }

        /// <summary>
        /// 2015-02-21 调用客户端功能上传数据
        /// </summary>
        public void UploadStock(string filePath,string includeField, string code,string backUrl)
        {
            // Each upload method passes its arguments unchanged to the own control and does
            // nothing when that control is null.
            if (this.ScriptingControl == null) return;
            this.ScriptingControl.UploadStock(filePath, includeField,code, backUrl);
        }
        /// <summary>
        /// 客户端功能上传客户、供应商信息
        /// </summary>
        public void UploadCustomer(string filePath, string includeField,bool isCustomer, string backUrl)
        {
            if (this.ScriptingControl == null) return;
            this.ScriptingControl.UploadCustomer(filePath, includeField,isCustomer, backUrl);
        }

        /// <summary>
        /// 客户端功能上传客户价格表
        /// </summary>
        public void UploadQuotePrice(string filePath, string includeField, string backUrl)
        {
            if (this.ScriptingControl == null) return;
            this.ScriptingControl.UploadQuotePrice(filePath, includeField, backUrl);
        }

        /// <summary>
        /// 客户端功能上传客户销售单
        /// </summary>
        public void UploadSalesOrder(string filePath, string includeField, string backUrl)
        {
            if (this.ScriptingControl == null) return;
            this.ScriptingControl.UploadSalesOrder(filePath, includeField, backUrl);
        }
    }
}
