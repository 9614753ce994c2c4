/*
 * Runs the client's main window. On load it reads StockManagerConfig.xml from the application
 * folder, prepares the client database and creates a StockManagerClient, whose events drive the
 * window from then on. A successful login swaps the login panel for the friend list and a browser
 * on the configured web host, and the arriving friend list triggers the fetch of offline messages.
 * Chat windows are kept per user ID: double-clicks and incoming messages open them, and closing
 * them removes them. The IScriptingControl members give the hosted page the user data and the
 * stock, customer, sales order and quote price uploads, which end by sending the browser to a back
 * URL.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using JalmeDor;

using Bradavio.StockManager.Protocol.CmdParameters.V1;
using Bradavio.StockManager.Client.Data;

namespace Bradavio.StockManager.Client
{
    /// <summary>
    /// 主窗体：登录、好友列表、聊天窗口，以及由脚本操纵的网页
    /// </summary>
    public class frmMain : Form, IScriptingControl
    {
        private Panel panLogin;
        private Label lblUserName;
        private TextBox txtUserName;
        private Label lblPassword;
        private TextBox txtPassword;
        private Button btnLogin;
        private ListBox lstFriends;
        private WebBrowser browser;
        /// <summary>
        /// The bottom strip. picNetwork shows the good icon after a company-status heartbeat and
        /// the bad icon after a close, and lblStatus shows the latest client, upload or error
        /// message.
        /// </summary>
        private Panel panStatus;
        private PictureBox picNetwork;
        private Label lblStatus;

        /// <summary>
        /// Loaded in frmMain_Load. Besides the settings copied into the client, its UploaderServer
        /// is read by the supplier stock and sales order uploads.
        /// </summary>
        private StockManagerConfig config;
        /// <summary>
        /// Null until frmMain_Load runs, which is why frmMain_FormClosed tests it before closing.
        /// </summary>
        private StockManagerClient client;
        private NotifyManage notifyManage = new NotifyManage();
        /// <summary>
        /// Kept in the same order as lstFriends.Items, so one index addresses both a friend and its
        /// list line. client_OnGetFriendList rebuilds both together, and client_OnUserStatusNotify
        /// and lstFriends_DoubleClick rely on the match.
        /// </summary>
        private List<UserInfo> friends = new List<UserInfo>();
        /// <summary>
        /// Holds one open chat window per user ID. GetChat adds the entry and the chat's FormClosed
        /// handler removes it, so a message for a closed chat opens a new window.
        /// </summary>
        private Dictionary<int, frmChat> chats = new Dictionary<int, frmChat>();
        private Guid _id = Guid.NewGuid();
        private IScriptingControl _parentScriptingControl;
        /// <summary>
        /// Holds whatever Setresult was last given, for GetResult; nothing else in the form reads
        /// it.
        /// </summary>
        private object _result;
        /// <summary>
        /// Set only while UploadStock runs StartLoad and cleared right after. client_OnUploadStock
        /// passes the server's reply to the dialog only while it is set.
        /// </summary>
        private frmStockUpload stockUpload;
        /// <summary>
        /// Same lifetime as stockUpload, for UploadCustomer and client_OnUploadCustomer.
        /// </summary>
        private frmCustomUpd customUpload;
        /// <summary>
        /// Saved by UploadQuotePrice because the navigation back waits for the OnUploadQuotePrice
        /// reply, not for the method's return.
        /// </summary>
        private string quoteBackUrl;

        /// <summary>
        /// The order of Controls.Add matters because WinForms docks the last-added control first.
        /// So panStatus takes the bottom, panLogin the top and lstFriends the left, while browser,
        /// added first, fills the rest. lstFriends and browser start hidden until login, and
        /// AcceptButton lets Enter in either text box press Login.
        /// </summary>
        private void InitializeComponent()
        {
            this.panLogin = new Panel();
            this.lblUserName = new Label();
            this.txtUserName = new TextBox();
            this.lblPassword = new Label();
            this.txtPassword = new TextBox();
            this.btnLogin = new Button();
            this.lstFriends = new ListBox();
            this.browser = new WebBrowser();
            this.panStatus = new Panel();
            this.picNetwork = new PictureBox();
            this.lblStatus = new Label();
            this.panLogin.SuspendLayout();
            this.panStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picNetwork)).BeginInit();
            this.SuspendLayout();
            // 
            // panLogin
            // 
            this.panLogin.Controls.Add(this.lblUserName);
            this.panLogin.Controls.Add(this.txtUserName);
            this.panLogin.Controls.Add(this.lblPassword);
            this.panLogin.Controls.Add(this.txtPassword);
            this.panLogin.Controls.Add(this.btnLogin);
            this.panLogin.Dock = DockStyle.Top;
            this.panLogin.Name = "panLogin";
            this.panLogin.Size = new Size(240, 100);
            this.panLogin.TabIndex = 0;
            // 
            // lblUserName
            // 
            this.lblUserName.AutoSize = true;
            this.lblUserName.Location = new Point(12, 15);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new Size(50, 12);
            this.lblUserName.Text = "用户名：";
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new Point(68, 12);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new Size(150, 21);
            this.txtUserName.TabIndex = 1;
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new Point(12, 42);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new Size(50, 12);
            this.lblPassword.Text = "密码：";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new Point(68, 39);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new Size(150, 21);
            this.txtPassword.TabIndex = 2;
            // 
            // btnLogin
            // 
            this.btnLogin.Location = new Point(143, 66);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new Size(75, 23);
            this.btnLogin.TabIndex = 3;
            this.btnLogin.Text = "登录(&L)";
            this.btnLogin.Click += new EventHandler(this.btnLogin_Click);
            // 
            // lstFriends
            // 
            this.lstFriends.Dock = DockStyle.Left;
            this.lstFriends.Name = "lstFriends";
            this.lstFriends.Size = new Size(200, 458);
            this.lstFriends.TabIndex = 4;
            this.lstFriends.Visible = false;
            this.lstFriends.DoubleClick += new EventHandler(this.lstFriends_DoubleClick);
            // 
            // browser
            // 
            this.browser.Dock = DockStyle.Fill;
            this.browser.MinimumSize = new Size(20, 20);
            this.browser.Name = "browser";
            this.browser.TabIndex = 5;
            this.browser.Visible = false;
            // 
            // panStatus
            // 
            this.panStatus.Controls.Add(this.lblStatus);
            this.panStatus.Controls.Add(this.picNetwork);
            this.panStatus.Dock = DockStyle.Bottom;
            this.panStatus.Name = "panStatus";
            this.panStatus.Size = new Size(240, 22);
            // 
            // picNetwork
            // 
            this.picNetwork.Dock = DockStyle.Left;
            this.picNetwork.Name = "picNetwork";
            this.picNetwork.Size = new Size(22, 22);
            this.picNetwork.SizeMode = PictureBoxSizeMode.CenterImage;
            // 
            // lblStatus
            // 
            this.lblStatus.Dock = DockStyle.Fill;
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // frmMain
            // 
            this.AcceptButton = this.btnLogin;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(760, 520);
            this.Controls.Add(this.browser);
            this.Controls.Add(this.lstFriends);
            this.Controls.Add(this.panLogin);
            this.Controls.Add(this.panStatus);
            this.Name = "frmMain";
            this.Text = "库存管理";
            this.Load += new EventHandler(this.frmMain_Load);
            this.FormClosed += new FormClosedEventHandler(this.frmMain_FormClosed);
            this.panLogin.ResumeLayout(false);
            this.panLogin.PerformLayout();
            this.panStatus.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picNetwork)).EndInit();
            this.ResumeLayout(false);
        }

        public frmMain()
        {
            InitializeComponent();
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            // The file is looked up next to the executable, not in the working directory. The
            // database is initialised before the client exists.
            config = StockManagerConfig.LoadFromFile(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StockManagerConfig.xml"));
            StockManagerClientDB.InitDB();

            client = new StockManagerClient(this);
            client.Host = config.Host;
            client.Port = config.Port;
            client.WebHost = config.WebHost;
            client.FirstPage = config.FirstPage;
            client.HeartBeatTime = config.HeartBeatTime;
            client.TimeOut = config.TimeOut;
            // The logical disk serial number serves as both the serial number and the computer
            // identity.
            client.SerialNumber = Util.GetLogicalDiskSN();
            client.ComputerIdentity = client.SerialNumber;

            // Progress, connect-failure, login-failure and error events only write their message
            // to lblStatus. After a failed login the login panel stays up for another try.
            client.OnWork += new ClientEventHandler(client_ShowMessage);
            client.OnConnectFailed += new ClientEventHandler(client_ShowMessage);
            client.OnLoginFailed += new ClientEventHandler(client_ShowMessage);
            client.OnErr += new ClientEventHandler(client_ShowMessage);
            client.OnSocketErr += new ClientEventHandler(client_ShowMessage);
            client.OnLogin += new ClientEventHandler(client_OnLogin);
            client.OnGetFriendList += new ClientEventHandler(client_OnGetFriendList);
            client.OnUserStatusNotify += new UserStatusEventHandler(client_OnUserStatusNotify);
            client.OnMsgReceived += new InstantMessageEventHandler(client_OnMsgReceived);
            client.OnGetOffLineMsg += new ClientEventHandler(client_OnGetOffLineMsg);
            client.OnOffMsgSaved += new ClientEventHandler(client_OnOffMsgSaved);
            client.OnSendMsgFailed += new ClientEventHandler(client_OnSendMsgFailed);
            client.OnCompanyStatus += new HeartBeatEventHandler(client_OnCompanyStatus);
            // Both kinds of close return the window to the sign-in panel through client_OnClosed.
            // Forced exit and kick-out both end the application through client_OnForceExit.
            client.OnCloseSocketError += new ClientEventHandler(client_OnClosed);
            client.OnClosePassivity += new ClientEventHandler(client_OnClosed);
            client.OnForceExit += new ClientEventHandler(client_OnForceExit);
            client.OnKickOutExit += new ClientEventHandler(client_OnForceExit);
            client.OnTimeOutForceExit += new TimeOutNotifyEventHandler(client_OnTimeOutForceExit);
            client.OnUploadStock += new UploadStockEventHandler(client_OnUploadStock);
            client.OnUploadCustomer += new UploadCustomerEventHandler(client_OnUploadCustomer);
            client.OnUploadQuotePrice += new UploadQuotePriceEventHandler(client_OnUploadQuotePrice);
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            // The text goes as typed. This handler does nothing with the outcome; the panels
            // change only in client_OnLogin.
            client.Login(txtUserName.Text, txtPassword.Text);
        }

        private void client_ShowMessage(object sender, ClientEventArgs e)
        {
            lblStatus.Text = e.Message;
        }

        private void client_OnLogin(object sender, ClientEventArgs e)
        {
            lblStatus.Text = e.Message;
            panLogin.Visible = false;
            lstFriends.Visible = true;
            browser.Visible = true;
            new ScriptingObject(this, client.WebHost);
            browser.Navigate("http://" + client.WebHost + client.FirstPage);
        }

        private void client_OnGetFriendList(object sender, ClientEventArgs e)
        {
            // The whole list is replaced and the items rebuilt in the same order, keeping the
            // index match with lstFriends.
            friends = ((UserInfoListParameter)e.Command.CmdResult).Users;
            lstFriends.Items.Clear();
            foreach (UserInfo friend in friends)
                lstFriends.Items.Add(FriendText(friend));
            // Offline messages are requested only after the friends are known, so GetChat can give
            // their senders real names instead of a placeholder.
            client.GetOffLineMessage();
        }

        /// <summary>
        /// Status 1 reads as online and any other value as offline. RealName "A", UserName "a01"
        /// and status 1 give "A(a01) 在线".
        /// </summary>
        private static string FriendText(UserInfo friend)
        {
            return friend.RealName + "(" + friend.UserName + ")" + (friend.LoginStatus == 1 ? " 在线" : " 离线");
        }

        private void client_OnUserStatusNotify(object sender, UserStatusEventArgs e)
        {
            int index = friends.FindIndex(f => f.UserID == e.UserStatus.UserID);
            // A status for a user not in the friend list is ignored.
            if (index < 0) return;
            friends[index].LoginStatus = e.UserStatus.LoginStatus;
            // Assigning the item replaces the line in place, so list indexes stay aligned with
            // friends.
            lstFriends.Items[index] = FriendText(friends[index]);
            notifyManage.Notify(e.WorkMessage, friends[index].RealName + (e.UserStatus.LoginStatus == 1 ? " 上线了" : " 下线了"));
        }

        private UserInfo SelfUserInfo
        {
            get
            {
                // A new UserInfo is built on every read from the client's current fields, with
                // status fixed at 1, so each chat gets its own copy.
                UserInfo self = new UserInfo();
                self.UserID = client.UserID;
                self.UserName = client.UserName;
                self.RealName = client.RealName;
                self.CompanyID = client.CompanyID;
                self.LoginStatus = 1;
                return self;
            }
        }

        /// <summary>
        /// Returns the open chat for userID, or opens one when create is true. With create false
        /// and no open chat it returns null, which the send-failure and offline-saved handlers test
        /// for.
        /// </summary>
        private frmChat GetChat(int userID, bool create)
        {
            frmChat chat;
            if (chats.TryGetValue(userID, out chat) || !create) return chat;
            UserInfo friend = friends.Find(f => f.UserID == userID);
            // A sender not in the friend list gets a placeholder: its ID as user name, an empty
            // real name and the user's own company. ID 42 shows as user name "42".
            if (friend == null)
            {
                friend = new UserInfo();
                friend.UserID = userID;
                friend.UserName = userID.ToString();
                friend.RealName = "";
                friend.CompanyID = client.CompanyID;
            }
            chat = new frmChat(this);
            chat.ChatToUserInfo = friend;
            chat.SelfUserInfo = SelfUserInfo;
            chat.MessageSent += new InstantMessageEventHandler(chat_MessageSent);
            // The closure captures userID, so closing the window removes exactly its own entry.
            chat.FormClosed += delegate { chats.Remove(userID); };
            chats.Add(userID, chat);
            chat.Show();
            return chat;
        }

        private void lstFriends_DoubleClick(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected. Otherwise it indexes friends directly
            // through the order shared with lstFriends.
            if (lstFriends.SelectedIndex < 0) return;
            GetChat(friends[lstFriends.SelectedIndex].UserID, true).Activate();
        }

        private void chat_MessageSent(object sender, InstantMessageEventArgs e)
        {
            client.SendMessage(e.InstantMessage);
        }

        private void client_OnMsgReceived(object sender, InstantMessageEventArgs e)
        {
            // An incoming message opens a chat for its sender if none is open.
            GetChat(e.InstantMessage.FromUserID, true).HandleInstantMessage(e.InstantMessage);
        }

        private void client_OnGetOffLineMsg(object sender, ClientEventArgs e)
        {
            foreach (MessageParameterWithUserInfo offLineMsg in ((OffLineMsgParameter)e.Command.CmdResult).MsgList)
            {
                // The chat stores what it is handed, and the store reads it back as a MessageParameter.
                MessageParameter msg = new MessageParameter();
                msg.FromUserID = offLineMsg.FromUserID;
                msg.ToUserID = offLineMsg.ToUserID;
                msg.SendTime = offLineMsg.SendTime;
                msg.TransTime = offLineMsg.TransTime;
                msg.Message = offLineMsg.Message;
                // Each offline message goes to its sender's chat, opening the chat if needed.
                GetChat(msg.FromUserID, true).HandleInstantMessage(msg);
            }
        }

        private void client_OnOffMsgSaved(object sender, ClientEventArgs e)
        {
            // CmdParameter is the message that was sent, so its ToUserID finds the chat it came
            // from. A chat closed since then gets nothing.
            frmChat chat = GetChat(((MessageParameter)e.Command.CmdParameter).ToUserID, false);
            if (chat != null) chat.HandleOffMsgSaved(e.Message);
        }

        private void client_OnSendMsgFailed(object sender, ClientEventArgs e)
        {
            frmChat chat = GetChat(((MessageParameter)e.Command.CmdParameter).ToUserID, false);
            if (chat != null) chat.HandleSendMsgErr(e.Message);
        }

        private void client_OnCompanyStatus(object sender, HeartBeatEventArgs e)
        {
            // Any company-status heartbeat sets the good icon; the event's data is not read.
            picNetwork.Image = Bradavio.StockManager.Properties.Resources.NetworkStatusGood;
        }

        private void client_OnClosed(object sender, ClientEventArgs e)
        {
            // The bad icon stays until the next heartbeat. The friend list and open chats are left
            // as they are.
            picNetwork.Image = Bradavio.StockManager.Properties.Resources.NetworkStatusBad;
            lblStatus.Text = e.Message;
            ShowSignIn();
        }

        private void ShowSignIn()
        {
            lstFriends.Visible = false;
            browser.Visible = false;
            panLogin.Visible = true;
        }

        private void client_OnForceExit(object sender, ClientEventArgs e)
        {
            // The message box blocks until it is dismissed, then the application ends.
            MessageBox.Show(e.Message, this.Text);
            Application.Exit();
        }

        private void client_OnTimeOutForceExit(object sender, TimeOutNotifyEventArgs e)
        {
            // A positive SecondsToTimeOut is only a warning. Zero or below ends the application
            // after the message.
            if (e.SecondsToTimeOut > 0)
            {
                notifyManage.Notify("使用时间提醒", e.WorkMessage);
                return;
            }
            MessageBox.Show(e.WorkMessage, this.Text);
            Application.Exit();
        }

        private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            // client is null if the form closes before frmMain_Load ran.
            if (client != null) client.Close();
        }

        /// <summary>
        /// 显示与好友的聊天记录
        /// </summary>
        public void ShowMsgHistory(int userID)
        {
            MessageList list = new MessageList();
            list.CompanyID = client.CompanyID;
            list.UserID = client.UserID;
            list.ChatToUserID = userID;
            // GetMsg fills list.Messages for the conversation keyed by company, own user ID and
            // the peer's ID.
            StockManagerClientDB.GetMsg(list);

            TextBox txtHistory = new TextBox();
            txtHistory.Dock = DockStyle.Fill;
            txtHistory.Multiline = true;
            txtHistory.ReadOnly = true;
            txtHistory.ScrollBars = ScrollBars.Vertical;
            txtHistory.Name = "txtHistory";
            foreach (MessageParameterWithUserInfo msg in list.Messages)
                txtHistory.AppendText(msg.SenderRealName + "(" + msg.SenderUserName + ") " + msg.SendTime + "\r\n    " + msg.Message + "\r\n");

            Form frmHistory = new Form();
            frmHistory.Text = "聊天记录";
            frmHistory.ClientSize = new Size(400, 360);
            frmHistory.Controls.Add(txtHistory);
            // Every call opens a new, non-modal history window.
            frmHistory.Show();
        }

        #region IScriptingControl
        public WebBrowser InnerBrowser
        {
            get { return browser; }
        }

        public Guid ID
        {
            get { return _id; }
        }

        public IScriptingControl ParentScriptingControl
        {
            get { return _parentScriptingControl; }
            set { _parentScriptingControl = value; }
        }

        public string InvokeScript(string scriptName, params object[] args)
        {
            // The caller gets an empty string, not null, when no document is loaded or the script
            // returns null.
            if (browser.Document == null) return "";
            object o = browser.Document.InvokeScript(scriptName, args);
            return (o == null) ? "" : o.ToString();
        }

        public void CloseByScript()
        {
            this.Close();
        }

        public void SetScriptObject(ScriptingObject so)
        {
            browser.ObjectForScripting = so;
        }

        public void SetCaption(string s)
        {
            this.Text = s;
        }

        public void ShowWindow(string WindowName)
        {
            this.Show();
            this.Activate();
        }

        public void LogOut()
        {
            // Shows the sign-in panel itself, whether or not the client also raises a close event.
            client.Close();
            ShowSignIn();
        }

        public void Setresult(object value)
        {
            _result = value;
        }

        public object GetResult()
        {
            return _result;
        }

        public object GetLastRequestInfo()
        {
            return string.Empty;
        }

        public string GetUsers_Shell()
        {
            UserInfoListParameter users = new UserInfoListParameter();
            users.Users = friends;
            // The current friends list is serialised through UserInfoListParameter. GetCurrentUser
            // does the same for a fresh SelfUserInfo.
            return users.XML;
        }

        public string GetCurrentUser()
        {
            return SelfUserInfo.XML;
        }

        private void GoBack(string backUrl)
        {
            // A null or empty backUrl leaves the browser where it is. Otherwise the path is
            // appended to the web host, as with FirstPage.
            if (!string.IsNullOrEmpty(backUrl)) browser.Navigate("http://" + client.WebHost + backUrl);
        }

        private void upload_ShowMessage(object sender, WorkEventArgs e)
        {
            lblStatus.Text = e.WorkMessage;
        }

        public void UploadStock(string filePath, string includeField, string code, string backUrl)
        {
            // The split does not trim, so titles must match exactly. "型号*,数量" sets ICPModel and
            // ICPQuantity, while "型号*, 数量" leaves ICPQuantity false.
            List<string> fields = new List<string>(includeField.Split(','));
            // An empty code uploads the user's own stock through frmStockUpload. A code sends a
            // supplier's stock, with the raw column list, to config.UploaderServer.
            if (string.IsNullOrEmpty(code))
            {
                Ticrecord ticrecord = new Ticrecord();
                ticrecord.ICPModel = fields.Contains("型号*");
                ticrecord.ICPProductor = fields.Contains("品牌");
                ticrecord.ICPProductDate = fields.Contains("年份");
                ticrecord.ICPPackage = fields.Contains("封装");
                ticrecord.ICPQuantity = fields.Contains("数量");
                ticrecord.ICPCostPrice = fields.Contains("进价");
                ticrecord.ICPPrice = fields.Contains("定价");
                ticrecord.ICPackaging = fields.Contains("包装");
                ticrecord.ICDescription = fields.Contains("描述");
                ticrecord.ICPmemo = fields.Contains("备注");
                ticrecord.ICStoreLocation = fields.Contains("位置");
                ticrecord.ICMarking = fields.Contains("Marking");
                stockUpload = new frmStockUpload();
                // Each batch the dialog raises goes to the server through the client, and the
                // reply arrives at client_OnUploadStock.
                stockUpload.OnUpload += delegate(object sender, UploadStockEventArgs e) { client.UploadStock(e.Stocks); };
                stockUpload.OnPause += new UploadStockEventHandler(upload_ShowMessage);
                stockUpload.OnOver += new UploadStockEventHandler(upload_ShowMessage);
                stockUpload.OnError += new UploadStockEventHandler(upload_ShowMessage);
                stockUpload.StartLoad(ticrecord, filePath, "", "", client.RndStr);
                // From here on, replies to client.UploadStock are no longer passed to the dialog.
                stockUpload = null;
            }
            else
            {
                frmSupStockUpd supStockUpload = new frmSupStockUpd();
                supStockUpload.CompanyCode = code;
                supStockUpload.StartUpload(config.UploaderServer, filePath, includeField, client.RndStr);
            }
            GoBack(backUrl);
        }

        private void client_OnUploadStock(object sender, UploadStockEventArgs e)
        {
            if (stockUpload != null) stockUpload.uploadok(sender, e);
        }

        public void UploadCustomer(string filePath, string includeField, bool isCustomer, string backUrl)
        {
            TcustomerTransevent transevent = new TcustomerTransevent();
            // true imports customers and false suppliers.
            transevent.Iscustomer = isCustomer;
            customUpload = new frmCustomUpd();
            customUpload.OnUpload += delegate(object sender, UploadCustomerEventArgs e) { client.UploadCustomer(e.Customers); };
            customUpload.OnPause += new UploadCustomerEventHandler(upload_ShowMessage);
            customUpload.OnOver += new UploadCustomerEventHandler(upload_ShowMessage);
            customUpload.OnError += new UploadCustomerEventHandler(upload_ShowMessage);
            customUpload.StartLoad(transevent, filePath, "");
            customUpload = null;
            GoBack(backUrl);
        }

        private void client_OnUploadCustomer(object sender, UploadCustomerEventArgs e)
        {
            if (customUpload != null) customUpload.uploadok(sender, e);
        }

        public void UploadSalesOrder(string filePath, string includeField, string backUrl)
        {
            // Sales orders always go to config.UploaderServer with the raw column list and the
            // client's RndStr.
            new frmSalesOrderUpd().StartUpload(config.UploaderServer, filePath, includeField, client.RndStr);
            GoBack(backUrl);
        }

        /// <summary>
        /// 读取报价文件：与上传模块相同的读取方式
        /// </summary>
        private class QuotePriceReader : FileUploader
        {
            /// <summary>
            /// Returns LoadFile's result; on false, UploadQuotePrice stops at once. Any reason
            /// reported through OnError reaches lblStatus.
            /// </summary>
            public bool Read(string filePath)
            {
                CheckColsTitle = false;
                LocalFilePath = filePath;
                return LoadFile();
            }
        }

        public void UploadQuotePrice(string filePath, string includeField, string backUrl)
        {
            QuotePriceReader reader = new QuotePriceReader();
            reader.OnError += delegate(object sender, FileUploader.UploadStep step, string errmsg) { lblStatus.Text = errmsg; };
            if (!reader.Read(filePath)) return;
            string[] fields = includeField.Split(',');
            UploadQuotePriceParameter quotes = new UploadQuotePriceParameter();
            // Record 0 is never sent. Records 1 to RecordCount minus one are, except null rows.
            for (int r = 1; r < reader.RecordCount; r++)
            {
                string[] row = reader.GetRecordItem(r);
                if (row == null) continue;
                QuotePriceInfo quote = new QuotePriceInfo();
                // Cell c fills the public QuotePriceInfo field named by the c-th entry of
                // includeField, converted to that field's type. With "A,B", cell 0 goes to field A
                // and cell 1 to field B. Surplus cells or names, unknown names and null cells are
                // ignored, and a cell that does not convert makes Convert.ChangeType throw out of
                // this method.
                for (int c = 0; c < fields.Length && c < row.Length; c++)
                {
                    FieldInfo field = typeof(QuotePriceInfo).GetField(fields[c]);
                    if (field != null && row[c] != null) field.SetValue(quote, Convert.ChangeType(row[c], field.FieldType));
                }
                quotes.Quotelist.Add(quote);
            }
            // One batch of every row read: rows 1 to the count. Blank lines are skipped.
            quotes.StartIndex = 1;
            quotes.TotalCount = quotes.EndIndex = quotes.Quotelist.Count;
            // Read by client_OnUploadQuotePrice; a second upload before the reply overwrites it.
            quoteBackUrl = backUrl;
            client.UploadQuotePrice(quotes);
        }

        private void client_OnUploadQuotePrice(object sender, UploadQuotePriceEventArgs e)
        {
            // The count is EndIndex minus StartIndex plus 1. If the reply carries the indexes
            // UploadQuotePrice set, 50 rows give 1 to 50 and show 50, and a file with no data rows
            // gives 1 to 0 and shows 0.
            lblStatus.Text = e.WorkMessage + "：" + (e.quoteprices.EndIndex - e.quoteprices.StartIndex + 1) + "条";
            GoBack(quoteBackUrl);
        }
        #endregion
    }
}
