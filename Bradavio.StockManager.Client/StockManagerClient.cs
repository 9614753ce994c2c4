/*
 * Manages one client session with the stock server over an asynchronous TCP connection and turns
 * its traffic into events. Each command is registered in cmdTable under its sequence number and
 * sent as XML. Received bytes are decoded, cut into complete datagrams and routed: sequence 0 goes
 * to the server-initiated handler, any other sequence to the pending command with that number.
 * Three timers share the session state: a heartbeat while logged in, a silence timeout that ends
 * the session, and warnings before the allowed daily use period ends. Events run directly, or on
 * the UI thread through Control.Invoke when a control was given.
 */
using System;
using System.Timers;
using System.Data;
using System.Collections;
using System.Windows.Forms;

using Bradavio.StockManager.Client.Net;
using Bradavio.StockManager.Protocol;
using Bradavio.StockManager.Protocol.CmdParameters;
using Bradavio.StockManager.Protocol.CmdParameters.V1;
using Bradavio.StockManager.Protocol.Commands;
using Bradavio.StockManager.Client.Commands;

namespace Bradavio.StockManager.Client {
    /// <summary>
    /// 客户端的类型，用于和服务端通信
    /// </summary>
    public class StockManagerClient {
		private string _host;
		private int _port;
		private string _userName;
		private string _realName;
		private string _password;
		private string _serialNumber;
		/// <summary>
		/// Cleared by CloseSilence; the heartbeat and the use-time check do nothing while it is
		/// false.
		/// </summary>
		private bool _logined = false;
		/// <summary>
		/// Read only by the constructor to size timerHB, so changing HeartBeatTime afterwards does
		/// not change the heartbeat interval.
		/// </summary>
		private int _heartBeatTime = 30;
		private string _rndStr;
		private string _computerIdentity;
		private int _userID;
		private string _webHost;
		private string _firstPage;
		private int _companyID;
		/// <summary>
		/// CloseSilence resets it to 0, so numbering restarts at 1 after every close;
		/// NextCmdSequence never returns 0 first, which keeps 0 for server-initiated datagrams in
		/// Receive.
		/// </summary>
		private int _cmdSequence = 0;	// 指令序号，指令发出前这个值加1
		/// <summary>
		/// Both bounds count seconds since local midnight, e.g. 18:00 is 64800; a range of 0 to
		/// 86400 turns the use-time check off.
		/// </summary>
		private int _useBeginTime;		// 用户允许使用时段的开始时间点，单位：秒
		private int _useEndTime;		// 用户允许使用时段的结束时间点，单位：秒
		/// <summary>
		/// Like _heartBeatTime, read only when the constructor creates timerTimeOut.
		/// </summary>
		private int _timeOut = 60;		// 指令的超时时间设置

		private AsynTcpClient tcpClient;
		/// <summary>
		/// When null, events run on whatever thread raised them (socket or timer thread); otherwise
		/// they are marshalled to this control's thread.
		/// </summary>
		private Control uiControl;
		private System.Timers.Timer timerHB;	// 心跳计时
		private System.Timers.Timer timerTimeOut;	// 超时计时
		private System.Timers.Timer timerUseTimeOut;	// 可用时间跳出计时

		/// <summary>
		/// Set by the forced-exit server commands so the close that follows them does not also
		/// raise OnClosePassivity; Connect clears it again.
		/// </summary>
		private bool igorneClosePassivity = false;

		/// <summary>
		/// Maps an int sequence to its ClientCommand; locked on writes because the UI, the timers
		/// and the socket thread all reach it.
		/// </summary>
		private Hashtable cmdTable = new Hashtable();	// 保存所有未经回应的指令

		/// <summary>
		/// Holds decoded text that does not yet form a complete datagram, carried over to the next
		/// receive.
		/// </summary>
		private string mBufferStr = "";	// 接收到但尚未处理的数据
		/// <summary>
		/// Keeps the bytes of a character split between two receives until the rest arrives.
		/// </summary>
		private System.Text.Decoder mDecoder = System.Text.Encoding.UTF8.GetDecoder();

		#region Client 事件
		public event ClientEventHandler OnWork;
		public event ClientEventHandler OnConnect;
		public event ClientEventHandler OnClose;
		public event ClientEventHandler OnClosePassivity;
		public event ClientEventHandler OnCloseSocketError;
		public event ClientEventHandler OnLogin;
		public event ClientEventHandler OnErr;
		public event ClientEventHandler OnConnectFailed;
		public event ClientEventHandler OnSocketErr;
		public event ClientEventHandler OnLoginFailed;
		public event ClientEventHandler OnGetFriendList;
		public event ClientEventHandler OnGetOffLineMsg;
		public event ClientEventHandler OnOffMsgSaved;
		public event ClientEventHandler OnSendMsgFailed;
        public event InstantMessageEventHandler OnMsgReceived;
        public event ClientEventHandler OnForceExit;
        /// <summary>
        /// The int argument is the seconds left: 300 or 60 from the local use-time check, 0 when
        /// the server says the time is up.
        /// </summary>
        public event TimeOutNotifyEventHandler OnTimeOutForceExit;
        public event ClientEventHandler OnKickOutExit;
        public event UserStatusEventHandler OnUserStatusNotify;    // 用户在线状态变化通知
        public event UploadStockEventHandler OnUploadStock;
        public event UploadCustomerEventHandler OnUploadCustomer;
        public event UploadQuotePriceEventHandler OnUploadQuotePrice;
        public event HeartBeatEventHandler OnCompanyStatus;        // 心跳回应，返回本单位的在线情况和网站在线情况

        // 引发事件
        public void RaiseOnForceExit(string msg) {
            this.RaiseEvent(this.OnForceExit, msg);
        }

        public void RaiseOnUserStatusNotify(string msg, UserStatusParameter userStatus) {
            this.RaiseEvent(this.OnUserStatusNotify, msg, userStatus);
        }

        public void RaiseOnUploadStock(string msg, UploadStockParameter u) {
            this.RaiseEvent(this.OnUploadStock, msg, u);
        }

        public void RaiseOnUploadCustomer(string msg, UploadCustomerParameter u) {
            this.RaiseEvent(this.OnUploadCustomer, msg, u);
        }

        public void RaiseOnUploadQuotePricek(string msg, UploadQuotePriceParameter u) {
            this.RaiseEvent(this.OnUploadQuotePrice, msg, u);
        }

        public void RaiseOnTimeOutForceExit(string msg, int secondsToTimeOut) {
            this.RaiseEvent(this.OnTimeOutForceExit, msg, secondsToTimeOut);
        }

        public void RaiseOnKickOutExit(string msg) {
            this.RaiseEvent(this.OnKickOutExit, msg);
        }

        public void RaiseOnMsgReceived(string workMsg, MessageParameter instantMsg) {
            this.RaiseEvent(this.OnMsgReceived, workMsg, instantMsg);
        }

        /// <summary>
        /// Command-related events carry the command but no exception.
        /// </summary>
        public void RaiseOnGetFriendList(string msg, ClientCommand cmd) {
            this.RaiseEvent(this.OnGetFriendList, msg, cmd, null);
        }

        public void RaiseOnGetOffLineMsg(string msg, ClientCommand cmd) {
            this.RaiseEvent(this.OnGetOffLineMsg, msg, cmd, null);
        }

        public void RaiseOnSendMsgErr(string msg, ClientCommand cmd) {
            this.RaiseEvent(this.OnSendMsgFailed, msg, cmd, null);
        }

        public void RaiseOnOffMsgSaved(string msg, ClientCommand cmd) {
            this.RaiseEvent(this.OnOffMsgSaved, msg, cmd, null);
        }

        public void RaiseOnLoinFailed(string msg) {
            this.RaiseEvent(this.OnLoginFailed, msg);
        }

        public void RaiseOnWork(string msg) {
			RaiseEvent(OnWork, msg);
		}

		public void RaiseOnConnect(string msg) {
			RaiseEvent(OnConnect, msg);
		}

		public void RaiseOnErr(string msg, ClientCommand cmd, Exception err) {
			RaiseEvent(OnErr, msg, cmd, err);
		}

		public void RaiseOnConnectFailed(string msg) {
			RaiseEvent(OnConnectFailed, msg);
		}

		public void RaiseOnSocketErr(string msg, ClientCommand cmd, Exception err) {
			RaiseEvent(OnSocketErr, msg, cmd, err);
		}

		public void RaiseOnLogin(string msg) {
			RaiseEvent(OnLogin, msg);
		}

		public void RaiseOnClose(string msg) {
			RaiseEvent(OnClose, msg);
		}

		public void RaiseOnClosePassivity(string msg) {
			RaiseEvent(OnClosePassivity, msg);
		}

		public void RaiseOnCloseSocketError(string msg) {
			RaiseEvent(this.OnCloseSocketError, msg);
		}

        public void RaiseOnCompanyStatus(string workMsg, HeartBeatParameter p) {
            RaiseEvent(this.OnCompanyStatus, workMsg, p);
        }

        /// <summary>
        /// 引发一次指令错误的事件
        /// </summary>
        /// <param name="h">事件委托类型的实例</param>
        /// <param name="msg">消息</param>
        public void RaiseEvent(ClientEventHandler h, string msg) {
            // Plain notifications carry neither a command nor an exception.
            this.RaiseEvent(h, msg, null, null);
        }
        /// <summary>
        /// 引发一次指令错误的事件
        /// </summary>
        /// <param name="h">事件委托类型的实例</param>
        /// <param name="msg">消息</param>
        /// <param name="cmd">指令</param>
        /// <param name="err">错误</param>
		public void RaiseEvent(ClientEventHandler h, string msg, ClientCommand cmd, Exception err) {
			// With no UI control the whole delegate runs on the calling thread, and a throwing
			// handler stops the ones after it. With a control, each handler is invoked separately
			// and Invoke blocks until the UI thread has run it; any exception from one handler, or
			// from Invoke itself, is swallowed so the rest still run. Each handler gets its own
			// ClientEventArgs instance.
			if( h != null ) {
				if( uiControl == null )
					h(this, new ClientEventArgs(msg, cmd, err));
				else
					foreach (ClientEventHandler e in h.GetInvocationList()) {
						try {
							uiControl.Invoke(e, new object[] { this, new ClientEventArgs(msg, cmd, err) });
						} catch { }
					}
			}
		}

        /// <summary>
        /// 收到即时消息的委托类型
        /// </summary>
        /// <param name="workMsg">消息</param>
        public void RaiseEvent(InstantMessageEventHandler h, string workMsg, MessageParameter instantMsg) {
            // Unlike the ClientEventHandler overload there is no try/catch here, so an exception
            // from a handler or from Invoke skips the remaining handlers and reaches the caller;
            // on the receive path that is the catch in HandleResponse.
            if( h != null ) {
                if( uiControl == null )
                    h(this, new InstantMessageEventArgs(workMsg, instantMsg));
                else
                    foreach (InstantMessageEventHandler e in h.GetInvocationList()) {
                        uiControl.Invoke(e, new object[] { this, new InstantMessageEventArgs(workMsg, instantMsg) });
                    }
            }
        }

        /// <summary>
        /// Same dispatch pattern as above, for online-status notices from the server.
        /// </summary>
        public void RaiseEvent(UserStatusEventHandler h, string workMsg, UserStatusParameter userStatus) {
            if( h != null ) {
                if( uiControl == null )
                    h(this, new UserStatusEventArgs(workMsg, userStatus));
                else
                    foreach (UserStatusEventHandler e in h.GetInvocationList()) {
                        uiControl.Invoke(e, new object[] { this, new UserStatusEventArgs(workMsg, userStatus) });
                    }
            }
        }

        /// <summary>
        /// Same dispatch pattern; raised by the local use-time check and by server command 209100.
        /// </summary>
        public void RaiseEvent(TimeOutNotifyEventHandler h, string workMsg, int secondsToTimeOut) {
            if( h != null ) {
                if( uiControl == null )
                    h(this, new TimeOutNotifyEventArgs(workMsg, secondsToTimeOut));
                else
                    foreach (TimeOutNotifyEventHandler e in h.GetInvocationList()) {
                        uiControl.Invoke(e, new object[] { this, new TimeOutNotifyEventArgs(workMsg, secondsToTimeOut) });
                    }
            }
        }

        /// <summary>
        /// Same dispatch pattern for stock upload results.
        /// </summary>
        public void RaiseEvent(UploadStockEventHandler h, string workMsg, UploadStockParameter u) {
            if( h != null ) {
                if( uiControl == null )
                    h(this, new UploadStockEventArgs(workMsg, u));
                else
                    foreach (UploadStockEventHandler e in h.GetInvocationList()) {
                        uiControl.Invoke(e, new object[] { this, new UploadStockEventArgs(workMsg, u) });
                    }
            }
        }

        /// <summary>
        /// Same dispatch pattern for customer upload results.
        /// </summary>
        public void RaiseEvent(UploadCustomerEventHandler h, string workMsg, UploadCustomerParameter u) {
            if( h != null ) {
                if( uiControl == null )
                    h(this, new UploadCustomerEventArgs(workMsg, u));
                else
                    foreach (UploadCustomerEventHandler e in h.GetInvocationList()) {
                        uiControl.Invoke(e, new object[] { this, new UploadCustomerEventArgs(workMsg, u) });
                    }
            }
        }

        /// <summary>
        /// Same dispatch pattern for quote price upload results.
        /// </summary>
        public void RaiseEvent(UploadQuotePriceEventHandler h, string workMsg, UploadQuotePriceParameter u) {
            if( h != null ) {
                if( uiControl == null )
                    h(this, new UploadQuotePriceEventArgs(workMsg, u));
                else
                    foreach (UploadQuotePriceEventHandler e in h.GetInvocationList()) {
                        uiControl.Invoke(e, new object[] { this, new UploadQuotePriceEventArgs(workMsg, u) });
                    }
            }
        }

        /// <summary>
        /// Same dispatch pattern for heartbeat replies.
        /// </summary>
        public void RaiseEvent(HeartBeatEventHandler h, string workMsg, HeartBeatParameter p) {
            if( h != null ) {
                if( uiControl == null )
                    h(this, new HeartBeatEventArgs(workMsg, p));
                else
                    foreach (HeartBeatEventHandler e in h.GetInvocationList()) {
                        uiControl.Invoke(e, new object[] { this, new HeartBeatEventArgs(workMsg, p) });
                    }
            }
        }

		#endregion

		/// <summary>
		/// Runs the parameterless constructor first, so the socket and timers exist before the
		/// control is stored; passing null behaves like that constructor.
		/// </summary>
		public StockManagerClient(Control control) : this() {
			this.uiControl = control;
		}

		public StockManagerClient() {
			// Every socket event is wired once here; a single AsynTcpClient serves the client for
			// its whole life, across reconnects.
			this.tcpClient = new AsynTcpClient();

			this.tcpClient.OnClose += new SocketEventHandler(tcpClient_OnClose);
			this.tcpClient.OnConnect += new SocketEventHandler(tcpClient_OnConnect);
			this.tcpClient.OnError += new SocketEventHandler(tcpClient_OnError);
			this.tcpClient.OnReceive += new SocketEventHandler(tcpClient_OnReceive);
			this.tcpClient.OnSend += new SocketEventHandler(tcpClient_OnSend);
			this.tcpClient.OnWork += new SocketEventHandler(tcpClient_OnWork);
			this.tcpClient.OnConnectFailed += new SocketEventHandler(tcpClient_OnConnectFailed);
			this.tcpClient.OnClosePassivity += new SocketEventHandler(tcpClient_OnClosePassivity);
			this.tcpClient.OnSocketErrorClose += new SocketEventHandler(tcpClient_OnSocketErrorClose);

			// With the default of 30 this is 30000 ms, half the default 60-second silence limit of
			// timerTimeOut.
			this.timerHB = new System.Timers.Timer(this.HeartBeatTime * 1000);	// 以秒为单位
			// Runs from construction on, before any connect; timerHB_Elapsed returns early until
			// Logined is true.
			this.timerHB.Enabled = true;
			this.timerHB.Elapsed += new ElapsedEventHandler(timerHB_Elapsed);
			// Enabled on connect and restarted by SetTimeOut on every received datagram, so it
			// fires only after TimeOut seconds with no datagram at all.
			this.timerTimeOut = new System.Timers.Timer(this.TimeOut * 1000);	// 以秒为单位
			this.timerTimeOut.Enabled = false;				// 默认不启用
			this.timerTimeOut.Elapsed += new ElapsedEventHandler(timerTimeOut_Elapsed);
			// Ticks once a second between connect and close to compare the clock with UseEndTime.
			this.timerUseTimeOut = new System.Timers.Timer(1000);
			this.timerUseTimeOut.Enabled = false;
			this.timerUseTimeOut.Elapsed += new ElapsedEventHandler(timerUseTimeOut_Elapsed);
		}

        /// <summary>
        /// One-shot flags so each warning is raised once; the UseEndTime setter clears them when
        /// the end is moved later.
        /// </summary>
        bool timeOut5MinsNotified = false;
        bool timeOut1MinsNotified = false;
		private void timerUseTimeOut_Elapsed(object sender, ElapsedEventArgs e) {
			if( !this.Logined ) return;
			// The full-day range means no limit, so no warning is ever raised.
			if( this.UseBeginTime == 0 && this.UseEndTime == 24 * 3600 ) return;	// 不执行使用时间检查
			// A System.Timers.Timer can raise Elapsed again on another thread while this handler
			// is still blocked in Invoke; disabling it until the end prevents overlapping checks.
			this.timerUseTimeOut.Enabled = false;
			int now = (int)DateTime.Now.TimeOfDay.TotalSeconds;
            // Example with UseEndTime 64800 (18:00): from 63900 (17:55) the 5-minute warning is
            // raised once, from 64740 (17:59) the 1-minute warning once.
            if (now >= (this.UseEndTime - 60) && !this.timeOut1MinsNotified) {
                this.timeOut1MinsNotified = true;
                RaiseOnTimeOutForceExit("您今天的使用时间还剩1分钟，请立即保存未完成的工作！", 60);
            } else if (now >= (this.UseEndTime - 300) && !this.timeOut5MinsNotified) {
                this.timeOut5MinsNotified = true;
                RaiseOnTimeOutForceExit("您今天的使用时间还剩5分钟，请立即保存未完成的工作！", 300);
            }
			this.timerUseTimeOut.Enabled = true;
		}

		private void timerTimeOut_Elapsed(object sender, ElapsedEventArgs e) {
			// Reached only when no datagram arrived for TimeOut seconds; CloseSilence clears the
			// session and OnCloseSocketError is raised.
			this.CloseBySocketError("网络错误，服务器命令超时");		// 命令超时则将退出程序
		}

		private void timerHB_Elapsed(object sender, ElapsedEventArgs e) {
			// Heartbeats go out only during a logged-in session, even though the timer runs all
			// the time.
			if( !this.Logined ) return;
			HeartBeatCommand cmd = new HeartBeatCommand(null, this);
			cmd.Send();
		}

		#region 检查连接事件
		private void tcpClient_OnSocketErrorClose(object sender, SocketEventArgs e) {
			this.RaiseOnCloseSocketError("网络连接错误，客户端已关闭");
		}

		/// <summary>
		/// Skipped after a forced-exit command from the server, which already raised its own event.
		/// </summary>
		private void tcpClient_OnClosePassivity(object sender, SocketEventArgs e) {
			if( !this.igorneClosePassivity ) this.ClosePassivity("服务器已关闭网络连接");
		}

		private void tcpClient_OnConnectFailed(object sender, SocketEventArgs e) {
			this.RaiseOnConnectFailed("无法连接到服务器，请检查您的网络配置！");
		}

		private void tcpClient_OnWork(object sender, SocketEventArgs e) {
			this.RaiseOnWork(e.Message);
		}

		private void tcpClient_OnSend(object sender, SocketEventArgs e) {
		}

		/// <summary>
		/// Raw bytes may hold part of a datagram or several; HandleResponse(byte[]) sorts that out.
		/// </summary>
		private void tcpClient_OnReceive(object sender, SocketEventArgs e) {
			this.HandleResponse(e.Data);
		}

		private void tcpClient_OnError(object sender, SocketEventArgs e) {
			this.RaiseOnSocketErr("网络错误！", null, null);
		}

		/// <summary>
		/// Starting the timers here makes the silence limit apply from the first moment; requesting
		/// the random string right away is how Login continues when it had to connect first.
		/// </summary>
		private void tcpClient_OnConnect(object sender, SocketEventArgs e) {
			this.RaiseOnConnect("已经与服务器建立连接");
			timerTimeOut.Enabled = true;
			this.timerUseTimeOut.Enabled = true;
			this.GetRndString();
		}

		private void tcpClient_OnClose(object sender, SocketEventArgs e) {
			this.RaiseOnClose("客户端已经退出");
		}
		#endregion

		public int UseBeginTime {
			get { return _useBeginTime;	}
			set { _useBeginTime = value; }
		}

		public int UseEndTime {
			get { return _useEndTime;	}
			set {
                //  如果延长使用时间则取消已经提示信
                int now = (int)DateTime.Now.TimeOfDay.TotalSeconds;
                // Example: warnings were shown for an end of 64800; at now 64750 the end is moved
                // to 68400, and since 64750 < 68340 and 64750 < 68100 both flags are cleared, so
                // both warnings come again before the new end.
                if (this.timeOut1MinsNotified && now < (value - 60)) this.timeOut1MinsNotified = false;
                if (this.timeOut5MinsNotified && now < (value - 300)) this.timeOut5MinsNotified = false;

                _useEndTime = value;
            }
		}

		public string WebHost {
			get { return _webHost; }
			set { _webHost = value; }
		}

		public string FirstPage {
			get { return _firstPage; }
			set { _firstPage = value; }
		}

		public bool Connected {
			get { return this.tcpClient.Connected; }
		}

		public string Host {
			get { return _host; }
			set { _host = value; }
		}

		public int Port {
			get { return _port; }
			set { _port = value; }
		}

		public string UserName {
			get { return _userName; }
			set { _userName = value; }
		}

		public string RealName {
			get { return _realName; }
			set { _realName = value; }
		}

		public string Password {
			get { return _password; }
			set { _password = value; }
		}

		public string SerialNumber {
			get { return _serialNumber; }
			set { _serialNumber = value; }
		}

		/// <summary>
		/// The public setter is the only way besides CloseSilence to change the session flag.
		/// </summary>
		public bool Logined {
			get { return _logined; }
			set { _logined = value; }
		}

		/// <summary>
		/// Only read by the constructor; see _heartBeatTime.
		/// </summary>
		public int HeartBeatTime {
			get { return _heartBeatTime; }
			set { _heartBeatTime = value; }
		}

		public string RndStr {
			get { return _rndStr; }
			set { _rndStr = value; }
		}

		public string ComputerIdentity {
			get { return _computerIdentity; }
			set { _computerIdentity = value; }
		}

		public int UserID {
			get { return _userID; }
			set { _userID = value; }
		}

		public int CompanyID {
			get { return _companyID; }
			set { _companyID = value; }
		}

		/// <summary>
		/// 指令的超时检查时间
		/// </summary>
		public int TimeOut {
			// Only read by the constructor; see _timeOut.
			get { return this._timeOut; }
			set { this._timeOut = value; }
		}


		/// <summary>
		/// 连接服务器
		/// </summary>
		public void Connect() {
			// Calling it again while connected does nothing, so host and port changes take effect
			// only after a close.
			if( this.Connected ) return;
			// A new connection must report a passive close again, so any earlier forced-exit flag
			// is dropped.
			this.igorneClosePassivity = false;
			this.tcpClient.Host = this.Host;
			this.tcpClient.Port = this.Port;

			this.RaiseOnWork("正在连接远程服务器...");
			// Asynchronous: the outcome arrives as tcpClient_OnConnect or
			// tcpClient_OnConnectFailed.
			this.tcpClient.Connect();
		}
		/// <summary>
		/// 关闭TCP连接
		/// </summary>
		public void Close() {
			// Session state is cleared before the socket is closed, so late replies find no
			// pending command.
			CloseSilence();
			this.tcpClient.Close();
		}

		/// <summary>
		/// Resets the session without raising any event; Close, ClosePassivity and
		/// CloseBySocketError all call it and then decide what to announce. timerHB keeps running
		/// but does nothing once Logined is false.
		/// </summary>
		private void CloseSilence() {
			this._logined = false;
			this._userID = 0;
			this._rndStr = "";
			// Replies that arrive later for these sequences are ignored by Receive, and because
			// the counter is reset, new commands reuse the numbers from 1.
			lock( cmdTable ) cmdTable.Clear();					// 清空所有挂起的命令
			this._cmdSequence = 0;
			timerTimeOut.Enabled = false;		// 不检查服务器反映的时间
			this.timerUseTimeOut.Enabled = false;	// 不再运行超时检查
		}

		/// <summary>
		/// 服务器关闭连接，客户端处理
		/// </summary>
		/// <param name="msg"></param>
		public void ClosePassivity(string msg) {
			CloseSilence();
			this.RaiseOnClosePassivity(msg);
		}

		/// <summary>
		/// 网络错误，服务器关闭连接，客户端处理
		/// </summary>
		/// <param name="msg"></param>
		public void CloseBySocketError(string msg) {
			CloseSilence();
			this.RaiseOnCloseSocketError(msg);
		}

		/// <summary>
		/// 使用当前的登录信息登录服务器
		/// </summary>
		public void Login() {
			this.Login(this.UserName, this.Password);
		}

		/// <summary>
		/// 登录服务器
		/// </summary>
		/// <param name="userName">用户名</param>
		/// <param name="password">密码</param>
		public void Login(string userName, string password) {
			// Credentials are stored even when the call ends up doing nothing, so the no-argument
			// Login uses them later.
			this._userName = userName;
			this._password = password;

			// Connected and logged in: nothing; connected only: request the random string now; not
			// connected: connect, and tcpClient_OnConnect requests it.
			if( this.Connected ) {
				if( this.Logined ) return;
				this.GetRndString();
			} else {
				this.Connect();
			}
		}

		#region 发送指令
		/// <summary>
		/// 发送即时消息
		/// </summary>
		public void SendMessage(MessageParameter msg) {
			// Each command is built from its parameter and this client; the command object sends
			// itself.
			SendMessageCommand cmd = new SendMessageCommand(msg, this);
			cmd.Send();
		}

        public void UploadStock(UploadStockParameter u) {
            UploadStockCommand cmd = new UploadStockCommand(u, this);
            cmd.Send();
        }

        public void UploadCustomer(UploadCustomerParameter u) {
            UploadCustomerCommand cmd = new UploadCustomerCommand(u, this);
            cmd.Send();
        }

        public void UploadQuotePrice(UploadQuotePriceParameter u) {
            UploadQuotePriceCommand cmd = new UploadQuotePriceCommand(u, this);
            cmd.Send();
        }

        /// <summary>
		/// 发送获得好友信息的指令
		/// </summary>
		public void GetFriendInfos() {
			FriendListReqCommand cmd = new FriendListReqCommand(null, this);
			cmd.Send();
		}

		/// <summary>
		/// 发送获得离线消息的指令
		/// </summary>
		public void GetOffLineMessage() {
			OffLineMsgReqCommand cmd = new OffLineMsgReqCommand(null, this);
			cmd.Send();
		}

		/// <summary>
		/// 向服务器请求一个随机用于加密密码的字符串
		/// </summary>
		public void GetRndString() {
			// Only the serial number and user name go into this request.
			RndStrReqParameter rnd = new RndStrReqParameter();
			rnd.SerialNumber = this.SerialNumber;
			rnd.UserName = this.UserName;

			RndStrReqCommand cmd = new RndStrReqCommand(rnd, this);
			this.RaiseOnWork("正在提交登录请求...");
			cmd.Send();
		}
		#endregion

		#region 指令处理
		/// <summary>
		/// 向服务端发送一个指令对象
		/// </summary>
		/// <param name="cmd"></param>
		public void Send(ClientCommand cmd) {
			// Hashtable.Add throws on a duplicate key, so each command must take a fresh sequence
			// from NextCmdSequence. Commands remove themselves through RemoveCmd. The UI, the
			// heartbeat timer and the socket thread all change the table, so it is locked.
			lock( cmdTable ) cmdTable.Add(cmd.Sequence, cmd);
			// Registering before sending means a reply handled quickly on the socket thread
			// already finds its command.
			Send(cmd.Datagrm4Send);
		}

		/// <summary>
		/// 产生下一个指令序号
		/// </summary>
		/// <returns></returns>
		public int NextCmdSequence() {
			// Atomic, so the UI, timer and socket threads never get the same number; after a reset
			// the first value is 1.
			return System.Threading.Interlocked.Increment(ref this._cmdSequence);
		}

		/// <summary>
		/// 从cmdTable中删除一个指令
		/// </summary>
		/// <param name="seq"></param>
		public void RemoveCmd(int seq) {
			// Removing a sequence that is not in the table does nothing.
			lock( cmdTable ) cmdTable.Remove(seq);
		}

		/// <summary>
		/// 向服务器发送数据报
		/// </summary>
		/// <param name="dg"></param>
		private void Send(Datagram dg) {
			this.tcpClient.Send(dg.XML);
		}

		/// <summary>
		/// 处理服务端接收到的数据报
		/// </summary>
		/// <param name="dg"></param>
		private void Receive(Datagram dg) {
			if( dg.Sequence == 0 ) {		// 收到服务端主动发送的命令，不是回应
				HandlerServer2ClientCmd(dg);
				return;
			}
			// A sequence that is not pending, e.g. after CloseSilence cleared the table, yields
			// null and the datagram is dropped.
			ClientCommand cc = this.cmdTable[dg.Sequence] as ClientCommand;
			if( cc == null ) {
				// 不是可预期的响应指令，忽略
			} else {
				// The command handles its own reply and is expected to remove itself through
				// RemoveCmd.
				cc.ReceiveDatagram(dg);
			}
		}

		/// <summary>
		/// 从接收到的数据中分析出指令字符串，并处理
		/// 有可能一次收到的数据中会有不止一个指令
		/// </summary>
		/// <param name="buffer"></param>
		private void HandleResponse(byte[] buffer) {
			try {
				// The stateful decoder holds back the bytes of a character split across receives:
				// a 3-byte UTF-8 character arriving as 2 + 1 bytes gives no char the first time
				// and the whole char the next.
				char[] chars = new char[mDecoder.GetCharCount(buffer, 0, buffer.Length)];
				string cmdString = new string(chars, 0, mDecoder.GetChars(buffer, 0, buffer.Length, chars, 0));
				// 删除缓冲区中的 \0
				cmdString = cmdString.Replace("\0", "");

				this.mBufferStr += cmdString;

				string beginLabel = "<" + Datagram.XmlRoot + ">";
				string endLabel = "</" + Datagram.XmlRoot + ">";
				System.Text.RegularExpressions.Regex begin = new System.Text.RegularExpressions.Regex(beginLabel, System.Text.RegularExpressions.RegexOptions.Multiline);
				System.Text.RegularExpressions.Regex end = new System.Text.RegularExpressions.Regex(endLabel, System.Text.RegularExpressions.RegexOptions.Multiline);
				// Example with root tag root: buffer "xx<root>a</root><root>b" yields raw
				// "<root>a</root>", the buffer becomes "<root>b", the next pass finds no closing
				// tag and stops. Text before an opening tag is thrown away with the datagram, and
				// text without any opening tag stays buffered.
				while( begin.IsMatch(this.mBufferStr) ) {
					System.Text.RegularExpressions.Match m1 = begin.Match(this.mBufferStr);
					if( end.IsMatch(this.mBufferStr, m1.Index) ) {
						System.Text.RegularExpressions.Match m2 = end.Match(this.mBufferStr, m1.Index);
						string raw = this.mBufferStr.Substring(m1.Index, m2.Index - m1.Index + endLabel.Length);
						this.mBufferStr = this.mBufferStr.Substring(m2.Index + endLabel.Length);
						// A handler's exception ends only this datagram, so the ones after it are
						// still handled.
						try {
							HandleResponse(raw);
						} catch( Exception ) {
						}
					} else {
						// The partial datagram stays in mBufferStr and is completed by a later
						// receive.
						break;							// 还没有接收到完整的数据报
					}
				}
			} catch( Exception ) {
            }
		}

		/// <summary>
		/// 重新设定指令的超时时间
		/// </summary>
		private void SetTimeOut() {
			// Turning the timer off and on restarts its countdown from the full interval.
			timerTimeOut.Enabled = false;
			timerTimeOut.Enabled = true;
		}

		/// <summary>
		/// 处理一个完整数据报字符串中的指令，
		/// 先尝试构造数据报对象，出现异常则忽略该数据报
		/// </summary>
		/// <param name="strCmd">收到的数据报字符串</param>
		private void HandleResponse(string strCmd) {
			// The restart comes before parsing, so even a datagram that cannot be parsed counts as
			// a sign of life from the server.
			SetTimeOut();			// 服务器的反映必须在设定的时间内收到！

			Datagram dg;
			try {
				// Any parse failure drops only this datagram; the session goes on without an event
				// or error.
				dg = Datagram.ExtractDatagram(strCmd);
			} catch( Bradavio.StockManager.Protocol.XmlException ) {	// 半截指令
				return;
			} catch( UnknowCommandException ) {		// 不支持的指令
				return;
			} catch( Exception ) {	//  格式不正确的String cast to UInt32 exception
				return;
			}
			this.Receive(dg);
		}

		/// <summary>
		/// 处理由服务器主动发送的指令
		/// </summary>
		/// <param name="dg"></param>
		private void HandlerServer2ClientCmd(Datagram dg) {
			// Codes not listed here are ignored.
			switch( dg.Command.Code ) {
				case 209000:			// 用户在线状态发生变化的通告
					UserStatusChange(dg);
					break;
				case 209010:			// 即时消息
					ReceiveInstantMessage(dg);
					break;
				case 209020:			// 强制退出
					// Set before raising the event so the passive close that may follow is not
					// reported a second time; the session itself is not cleared here.
					this.igorneClosePassivity = true;
					this.RaiseOnForceExit("已经相同的用户名在其他电脑登陆，客户端将退出");
					break;
				case 209100:			// 通知客户端用户可使用的时间段已到
					this.igorneClosePassivity = true;
					this.RaiseOnTimeOutForceExit("您今天的使用时间已到，系统将退出！", 0);
					break;
				case 209110:			// 管理员禁用当前的会话，会话结束
					this.igorneClosePassivity = true;
					this.RaiseOnKickOutExit("会话将结束，登录的用户已经被禁用");
					break;
			}
		}

		private void UserStatusChange(Datagram dg) {
			UserStatusParameter para = null;
			try {
				// A parameter that cannot be parsed leaves para null, so no event is raised.
				para = Parameter.LoadFromXmlString<UserStatusParameter>(dg.Data);
			}catch {
			}
			if( para != null ) {
				this.RaiseOnUserStatusNotify("用户在线状态提醒", para);
			}
		}

		/// <summary>
		/// 收到服务器发送的即时消息
		/// </summary>
		/// <param name="dg"></param>
		private void ReceiveInstantMessage(Datagram dg) {
			MessageParameter msg = null;
			try {
				// As with status notices, a message that cannot be parsed is dropped without an
				// event.
				msg = Parameter.LoadFromXmlString<MessageParameter>(dg.Data);
			}catch {
			}
			if( msg != null ) {
				this.RaiseOnMsgReceived("收到即时消息", msg);
			}
		}
		#endregion
	}
}
