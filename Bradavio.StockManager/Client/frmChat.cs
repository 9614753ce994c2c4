/*
 * A window for one conversation between the signed-in user (SelfUserInfo) and one other user
 * (ChatToUserInfo). Outgoing text goes through btnSend_Click, reached from a picture click or
 * Ctrl+Enter: it is echoed into the read-only transcript, saved through StockManagerClientDB, then
 * raised as MessageSent for subscribers. Incoming messages arrive through HandleInstantMessage,
 * which keeps only those from the peer, shows and saves them, and flashes the caption when the
 * form lacks focus. Both user infos must be set before Load or any handler runs, since these read
 * them. All transcript output goes through the AppendChatText overloads.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;

using Bradavio.StockManager.Protocol.CmdParameters.V1;

using Bradavio.StockManager.Client.Data;
using System.Runtime.InteropServices;
namespace Bradavio.StockManager.Client
{
    internal class frmChat : Form
    {
        [DllImport("User32")]
        public static extern bool FlashWindow(IntPtr hWnd, bool bInvert);

        /// <summary>
        /// 结构
        /// </summary>
        public struct FLASHWINFO
        {
            public UInt32 cbSize;     // 结构大小 
            public IntPtr hwnd;       // 窗口句柄 
            public Int32 dwFlags;    // 方式 
            public uint uCount;      // 闪动次数 
            public Int32 dwTimeout;  // 间隔 
        }

        [DllImport("user32.dll")]
        private static extern int FlashWindowEx(ref FLASHWINFO pwfi);

        //定义闪动类型
        private const int FLASHW_STOP = 0; //Stop flashing. The system restores the window to its original state.
        private const int FLASHW_CAPTION = 1; //Flash the window caption.
        private const int FLASHW_TRAY = 2; //Flash the taskbar button.
        private const int FLASHW_ALL = 3; // Flash both the window caption and taskbar button.
        private const int FLASHW_TIMER = 4; //Flash continuously, until the FLASHW_STOP flag is set.
        private const int FLASHW_TIMERNOFG = 12; //Flash continuously until the window comes to the foreground.

        private Panel panBottom;
        private Button btnSend;
        private Button btnChatHistory;
        private Panel panel1;
        private RichTextBox rtxtChat;
        private Splitter spltBottom;
        private Panel panel2;
        private Panel panel3;
        private Panel panel4;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;

        protected RichTextBox rtxtSend;
        /// <summary>
        /// Owner form, used only to open the chat history for the peer.
        /// </summary>
        private frmMain mainForm;
        private Label label1;

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The transcript fills the area above a splitter, with the 86-pixel input box docked below
        /// it. The splitter's MinSize 80 and MinExtra 95 keep the input box at least 80 pixels tall
        /// and the transcript at least 95. The visible send and history controls are the two
        /// pictures; the buttons are hidden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmChat));
            this.panBottom = new Panel();
            this.pictureBox1 = new PictureBox();
            this.pictureBox2 = new PictureBox();
            this.btnChatHistory = new Button();
            this.btnSend = new Button();
            this.panel1 = new Panel();
            this.rtxtChat = new RichTextBox();
            this.spltBottom = new Splitter();
            this.rtxtSend = new RichTextBox();
            this.panel2 = new Panel();
            this.panel3 = new Panel();
            this.panel4 = new Panel();
            this.label1 = new Label();
            this.panBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panBottom
            // 
            this.panBottom.BackColor = Color.White;
            this.panBottom.Controls.Add(this.label1);
            this.panBottom.Controls.Add(this.pictureBox1);
            this.panBottom.Controls.Add(this.pictureBox2);
            this.panBottom.Controls.Add(this.btnChatHistory);
            this.panBottom.Controls.Add(this.btnSend);
            this.panBottom.Dock = DockStyle.Bottom;
            this.panBottom.Location = new Point(0, 370);
            this.panBottom.Name = "panBottom";
            this.panBottom.Size = new Size(463, 44);
            this.panBottom.TabIndex = 0;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Cursor = Cursors.Hand;
            this.pictureBox1.Image = Bradavio.StockManager.Properties.Resources.msghistory;
            this.pictureBox1.Location = new Point(239, 9);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(66, 26);
            this.pictureBox1.TabIndex = 15;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new EventHandler(this.btnChatHistory_Click);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Cursor = Cursors.Hand;
            this.pictureBox2.Image = Bradavio.StockManager.Properties.Resources.msgsend;
            this.pictureBox2.Location = new Point(190, 9);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new Size(45, 26);
            this.pictureBox2.TabIndex = 14;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Click += new EventHandler(this.btnSend_Click);
            // 
            // btnChatHistory
            // 
            this.btnChatHistory.BackColor = Color.BurlyWood;
            this.btnChatHistory.Location = new Point(67, 18);
            this.btnChatHistory.Name = "btnChatHistory";
            this.btnChatHistory.Size = new Size(90, 26);
            this.btnChatHistory.TabIndex = 2;
            this.btnChatHistory.Text = "聊天记录";
            this.btnChatHistory.UseVisualStyleBackColor = false;
            this.btnChatHistory.Visible = false;
            this.btnChatHistory.Click += new EventHandler(this.btnChatHistory_Click);
            // 
            // btnSend
            // 
            this.btnSend.BackColor = Color.BurlyWood;
            this.btnSend.Location = new Point(11, 18);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new Size(50, 26);
            this.btnSend.TabIndex = 1;
            this.btnSend.Text = "发送(&S)";
            this.btnSend.UseVisualStyleBackColor = false;
            this.btnSend.Visible = false;
            this.btnSend.Click += new EventHandler(this.btnSend_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rtxtChat);
            this.panel1.Controls.Add(this.spltBottom);
            this.panel1.Controls.Add(this.rtxtSend);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(463, 366);
            this.panel1.TabIndex = 9;
            // 
            // rtxtChat
            // 
            this.rtxtChat.BackColor = Color.White;
            this.rtxtChat.BorderStyle = BorderStyle.FixedSingle;
            this.rtxtChat.Dock = DockStyle.Fill;
            this.rtxtChat.Location = new Point(0, 0);
            this.rtxtChat.Name = "rtxtChat";
            this.rtxtChat.ReadOnly = true;
            this.rtxtChat.ScrollBars = RichTextBoxScrollBars.Vertical;
            this.rtxtChat.Size = new Size(463, 274);
            this.rtxtChat.TabIndex = 11;
            this.rtxtChat.Text = "";
            // 
            // spltBottom
            // 
            this.spltBottom.BackColor = Color.White;
            this.spltBottom.Dock = DockStyle.Bottom;
            this.spltBottom.Location = new Point(0, 274);
            this.spltBottom.MinExtra = 95;
            this.spltBottom.MinSize = 80;
            this.spltBottom.Name = "spltBottom";
            this.spltBottom.Size = new Size(463, 6);
            this.spltBottom.TabIndex = 10;
            this.spltBottom.TabStop = false;
            // 
            // rtxtSend
            // 
            this.rtxtSend.AcceptsTab = true;
            this.rtxtSend.BorderStyle = BorderStyle.FixedSingle;
            this.rtxtSend.Dock = DockStyle.Bottom;
            this.rtxtSend.Location = new Point(0, 280);
            this.rtxtSend.MaxLength = 200;
            this.rtxtSend.Name = "rtxtSend";
            this.rtxtSend.ScrollBars = RichTextBoxScrollBars.Vertical;
            this.rtxtSend.Size = new Size(463, 86);
            this.rtxtSend.TabIndex = 9;
            this.rtxtSend.Text = "";
            this.rtxtSend.KeyDown += new KeyEventHandler(this.rtxtSend_KeyDown);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Controls.Add(this.panBottom);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Location = new Point(2, 2);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(463, 414);
            this.panel2.TabIndex = 13;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.panel1);
            this.panel3.Controls.Add(this.panel4);
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(463, 370);
            this.panel3.TabIndex = 14;
            // 
            // panel4
            // 
            this.panel4.Dock = DockStyle.Top;
            this.panel4.Location = new Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(463, 4);
            this.panel4.TabIndex = 16;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(311, 18);
            this.label1.Name = "label1";
            this.label1.Size = new Size(137, 12);
            this.label1.TabIndex = 16;
            this.label1.Text = "(按Ctrl+Enter发送消息)";
            // 
            // frmChat
            // 
            this.AcceptButton = this.btnSend;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(467, 418);
            this.Controls.Add(this.panel2);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new Size(350, 400);
            this.Name = "frmChat";
            this.Padding = new Padding(2);
            this.Text = "frmChat";
            this.Load += new EventHandler(this.frmChat_Load);
            this.Shown += new EventHandler(this.frmChat_Shown);
            this.panBottom.ResumeLayout(false);
            this.panBottom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The user infos are not set here; the caller assigns them before showing the form.
        /// </summary>
        public frmChat(frmMain form)
        {
            InitializeComponent();
            mainForm = form;
        }

        private void frmChat_Load(object sender, EventArgs e)
        {
            // For example, RealName "Ann" and UserName "ann01" give "Ann(ann01)"; an empty
            // RealName gives just "ann01".
            String chatToName=ChatToUserInfo.RealName==""? ChatToUserInfo.UserName:ChatToUserInfo.RealName+"("+ChatToUserInfo.UserName+")";
            this.Text = "与" +chatToName+ "聊天中";
        }

        /// <summary>
        /// Shown as a red system message, the same as a send error.
        /// </summary>
        public void HandleOffMsgSaved(string msg)
        {
            ShowSystemMsg(msg, true);
        }

        public void HandleSendMsgErr(string errMsg)
        {
            ShowSystemMsg(errMsg, true);
        }

        /// <summary>
        /// A null message is ignored. A message from anyone other than the peer is also ignored, so
        /// each form shows only its own conversation.
        /// </summary>
        public void HandleInstantMessage(MessageParameter instantMsg)
        {
            if (instantMsg == null)
            {
                return;
            }
            if (instantMsg.FromUserID != ChatToUserInfo.UserID) return;
            ShowChatText(instantMsg);

            // The peer is passed as sender and self as receiver, the reverse of the order used
            // when sending.
            StockManagerClientDB.SaveMsg(_selfUserInfo.UserID, ChatToUserInfo, SelfUserInfo, instantMsg);
            // Flashes the caption once, and only when neither this form nor its controls have focus.
            if(!this.ContainsFocus)
            FlashWindow(this.Handle, true);
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            // Empty input sends nothing; whitespace-only text is still sent.
            if (rtxtSend.Text == "") return;

            MessageParameter instantMsg = new MessageParameter();
            instantMsg.FromUserID = SelfUserInfo.UserID;
            instantMsg.ToUserID = ChatToUserInfo.UserID;
            instantMsg.SendTime = DateTime.Now;
            instantMsg.Message = rtxtSend.Text;

            // The message is shown and saved before MessageSent is raised, so an exception in a
            // subscriber still leaves it in the transcript and the store.
            ShowChatText(instantMsg);
            rtxtSend.Text = "";
            rtxtSend.Focus();

            StockManagerClientDB.SaveMsg(_selfUserInfo.UserID, SelfUserInfo, ChatToUserInfo, instantMsg);

            if (MessageSent != null)
            {
                MessageSent(this, new InstantMessageEventArgs("发送即时消息", instantMsg));
            }
        }

        /// <summary>
        /// Writes an unindented header line "name time", then the message body indented by 18.
        /// </summary>
        private void ShowChatText(MessageParameter msg)
        {
            string name;
            if (msg.FromUserID == SelfUserInfo.UserID)
            {
                name = string.IsNullOrEmpty(SelfUserInfo.RealName) ? SelfUserInfo.UserName : SelfUserInfo.RealName + "(" + SelfUserInfo.UserName + ")";
            }
            else
            {
                name = string.IsNullOrEmpty(ChatToUserInfo.RealName) ? ChatToUserInfo.UserName : ChatToUserInfo.RealName + "(" + ChatToUserInfo.UserName + ")";
            }
            AppendChatText(name + " " + msg.SendTime.ToShortTimeString());
            AppendChatText(msg.Message, 18);
        }

        /// <summary>
        /// One font serves the lines of the same style, so no font is made per line.
        /// </summary>
        private Font chatFont;
        private void AppendChatText(string s, int indent, Color color, FontStyle style)
        {
            // A new font is built only when the requested style differs from the cached one.
            if (chatFont == null || chatFont.Style != style) chatFont = new Font("宋体", 9, style);
            AppendChatText(s, indent, color, chatFont);
        }
        private void AppendChatText(string s, int indent, Color color, Font font)
        {
            // The line break is added only between entries, so the transcript never starts with an
            // empty line.
            if (rtxtChat.Text != "") rtxtChat.AppendText("\r\n");

            // Collapsing the selection to the end makes the indent, color and font settings apply
            // only to the text appended next.
            rtxtChat.Select(rtxtChat.Text.Length, 0);
            rtxtChat.SelectionIndent = indent;
            rtxtChat.SelectionColor = color;
            rtxtChat.SelectionFont = font;
            rtxtChat.AppendText(s);

            rtxtChat.Select(rtxtChat.Text.Length, 0);

            rtxtChat.Focus();
            rtxtSend.Focus();
        }

        private void AppendChatText(string s, int indent)
        {
            AppendChatText(s, indent, Color.Black, FontStyle.Regular);
        }
        private void AppendChatText(string s, int indent, Color color)
        {
            AppendChatText(s, indent, color, FontStyle.Regular);
        }
        private void AppendChatText(string s)
        {
            AppendChatText(s, 0, Color.Black, FontStyle.Regular);
        }

        private void ShowSystemMsg(string msg, bool hasErr)
        {
            // A "系统消息：" label line at indent 0, then the message at indent 18, both red for errors
            // and black otherwise.
            Color msgColor = hasErr ? Color.Red : Color.Black;

            AppendChatText("系统消息：", 0, msgColor);
            AppendChatText(msg, 18, msgColor);
        }

        /// <summary>
        /// Raised once for each message sent from this form, after it is displayed and saved.
        /// </summary>
        public event InstantMessageEventHandler MessageSent;

        private void frmChat_Shown(object sender, EventArgs e)
        {

        }

        private void btnChatHistory_Click(object sender, EventArgs e)
        {
            mainForm.ShowMsgHistory(ChatToUserInfo.UserID);
        }

        public UserInfo ChatToUserInfo
        {
            get { return _chatToUserInfo; }
            set { _chatToUserInfo = value; }
        }        
        private UserInfo _chatToUserInfo;

        public UserInfo SelfUserInfo
        {
            get { return _selfUserInfo; }
            set { _selfUserInfo = value; }
        }
        private UserInfo _selfUserInfo;
        /// <summary>
        /// A new GUID string is created for each form instance.
        /// </summary>
        public string key = Guid.NewGuid().ToString();
        private void rtxtSend_KeyPress(object sender, KeyPressEventArgs e)
        {
            
        }

        private void rtxtSend_KeyDown(object sender, KeyEventArgs e)
        {
            
            if(e.Control&&e.KeyCode== Keys.Return)
            {
                btnSend_Click(sender, e);
                // SuppressKeyPress also drops the character the key would type, so no line break
                // is left in the emptied input box.
                e.Handled =true;
                // Ctrl+Enter sends the message.
                e.SuppressKeyPress = true;
            }
        }
    }
}
