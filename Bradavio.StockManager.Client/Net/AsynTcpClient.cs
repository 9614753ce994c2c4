/*
 * Wraps one TCP socket. Connect starts an asynchronous connect, and ConnRemote marks the link up
 * and starts a receive loop. Each completed read copies its bytes, raises OnReceive and then
 * starts the next read. Send starts an asynchronous write and raises OnSend, and SendData
 * completes it. Socket errors raise OnError and go through CloseBySocketError, a zero-byte read
 * goes through ClosePassivity, and Close is the local shutdown. The _connected flag is shared by
 * all of these and decides whether a close still has work to do.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Bradavio.StockManager.Client.Net
{
    /// <summary>
    /// TCP client built on the Begin/End socket pattern. Every event but OnReceive is raised through
    /// BeginInvoke on thread-pool threads, so those handlers run out of order and off the UI thread;
    /// OnReceive is raised in order on the socket's callback thread.
    /// </summary>
    public class AsynTcpClient
    {
        #region 消息域
        /// <summary>
        /// Passed as a string to BeginConnect, so it may be a host name or an IP address.
        /// </summary>
        private string _host = "";
        public string Host
        {
            set { _host = value; }
            get { return _host; }
        }

        private int _port;
        public int Port
        {
            set { _port = value; }
            get { return _port; }
        }

        /// <summary>
        /// Set true only in ConnRemote after EndConnect succeeds, and false only in
        /// CloseConnection.
        /// </summary>
        private bool _connected = false;
        public bool Connected
        {
            get { return _connected; }
        }

        /// <summary>
        /// Read by each Receive call, so a change takes effect from the next read; one read returns
        /// at most this many bytes.
        /// </summary>
        private int _bufferSize = 1024;
        public int BufferSize
        {
            set { _bufferSize = value; }
            get { return _bufferSize; }
        }

        /// <summary>
        /// Used both to decode received chunks into text and to encode string sends, so both ends
        /// must use the same encoding.
        /// </summary>
        private Encoding _encode = Encoding.UTF8;
        public Encoding Encode
        {
            set { _encode = value; }
            get { return _encode; }
        }
        #endregion

        #region socket及buffer
        /// <summary>
        /// Replaced by every Connect; Receive, Send and the receive callback reach the socket
        /// through this field.
        /// </summary>
        private Socket clientSocket;
        /// <summary>
        /// A new array is made for each read, and ReceivData copies out of it before the next read
        /// replaces it.
        /// </summary>
        private byte[] buffer;
        #endregion

        public AsynTcpClient(string host, int port)
        {
            _host = host;
            _port = port;
        }

        public AsynTcpClient()
        {
        }

        #region event偶发器
        public event SocketEventHandler OnConnect;
        public event SocketEventHandler OnSend;
        public event SocketEventHandler OnReceive;
        public event SocketEventHandler OnError;
        public event SocketEventHandler OnConnectFailed;
        public event SocketEventHandler OnClose;
        public event SocketEventHandler OnClosePassivity;
        public event SocketEventHandler OnSocketErrorClose;
        public event SocketEventHandler OnWork;

        private void RaiseOnWork(string msg)
        {
            if (OnWork != null)
            {
                // The invocation list is taken once, so a handler added while raising is not
                // called for this event. Each handler runs in its own thread-pool call, and its
                // exceptions never come back into this class.
                Delegate[] invocationList = OnWork.GetInvocationList();
                foreach (SocketEventHandler myAction in invocationList)
                {
                    myAction.BeginInvoke(this, new SocketEventArgs(msg, null, null), null, null);
                }
            }
        }

        private void RaiseOnError(string msg)
        {
            if (OnError != null)
            {
                Delegate[] invocationList = OnError.GetInvocationList();
                foreach (SocketEventHandler myAction in invocationList)
                {
                    myAction.BeginInvoke(this, new SocketEventArgs(msg, null, null), null, null);
                }
            }
        }

        private void RaiseOnSocketErrorClose(string msg)
        {
            if (OnSocketErrorClose != null)
            {
                Delegate[] invocationList = OnSocketErrorClose.GetInvocationList();
                foreach (SocketEventHandler myAction in invocationList)
                {
                    myAction.BeginInvoke(this, new SocketEventArgs(msg, null, null), null, null);
                }
            }
        }

        private void RaiseOnConnectFailed(string msg)
        {
            if (OnConnectFailed != null)
            {
                Delegate[] invocationList = OnConnectFailed.GetInvocationList();
                foreach (SocketEventHandler myAction in invocationList)
                {
                    myAction.BeginInvoke(this, new SocketEventArgs(msg, null, null), null, null);
                }
            }
        }

        private void RaiseOnConnect(string msg)
        {
            if (OnConnect != null)
            {
                Delegate[] invocationList = OnConnect.GetInvocationList();
                foreach (SocketEventHandler myAction in invocationList)
                {
                    myAction.BeginInvoke(this, new SocketEventArgs(msg, null, null), null, null);
                }
            }
        }

        private void RaiseOnClose(string msg)
        {
            if (OnClose != null)
            {
                Delegate[] invocationList = OnClose.GetInvocationList();
                foreach (SocketEventHandler myAction in invocationList)
                {
                    myAction.BeginInvoke(this, new SocketEventArgs(msg, null, null), null, null);
                }
            }
        }

        private void RaiseOnClosePassivity(string msg)
        {
            if (OnClosePassivity != null)
            {
                Delegate[] invocationList = OnClosePassivity.GetInvocationList();
                foreach (SocketEventHandler myAction in invocationList)
                {
                    myAction.BeginInvoke(this, new SocketEventArgs(msg, null, null), null, null);
                }
            }
        }

        private void RaiseOnSend(string msg, string text, byte[] data)
        {
            if (OnSend != null)
            {
                Delegate[] invocationList = OnSend.GetInvocationList();
                foreach (SocketEventHandler myAction in invocationList)
                {
                    myAction.BeginInvoke(this, new SocketEventArgs(msg, text, data), null, null);
                }
            }
        }

        private void RaiseOnReceive(string msg, string text, byte[] data)
        {
            if (OnReceive != null)
            {
                // An exception thrown by an OnReceive handler escapes into ReceivData's catch,
                // which raises OnError and closes through CloseBySocketError. Later handlers in
                // the list are not called for that chunk.
                Delegate[] invocationList = OnReceive.GetInvocationList();
                foreach (SocketEventHandler myAction in invocationList)
                {
                    // Called directly, so received data reaches the handlers in the order it came.
                    myAction(this, new SocketEventArgs(msg, text, data));
                }
            }
        }
        #endregion

        public void Connect()
        {
            // IPAddress.Any is an IPv4 address, so the socket is created for the IPv4 family and
            // can only reach IPv4 endpoints.
            IPEndPoint hostEndpoint = new IPEndPoint(IPAddress.Any, 0);
            clientSocket = new Socket(hostEndpoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                RaiseOnWork("正在连接：" + Host + "," + Port.ToString() + "...");
                // Returns at once; success or failure is reported later from ConnRemote on a
                // callback thread, and _connected stays false until then.
                clientSocket.BeginConnect(Host, Port, new AsyncCallback(ConnRemote), clientSocket);
            }
            catch (Exception ex)
            {
                // Only errors thrown while starting the connect land here, for example an
                // out-of-range port.
                RaiseOnConnectFailed("连接到" + Host + "," + Port.ToString() + "错误：" + ex.Message);
                _connected = false;
                // The socket is closed without OnClose; only OnConnectFailed tells callers.
                this.CloseConnection();
            }
        }

        public void Receive()
        {
            try
            {
                buffer = new byte[BufferSize];
                // Completion runs ReceivData. If the socket is null or already closed, the call
                // throws and becomes OnError plus CloseBySocketError.
                clientSocket.BeginReceive(buffer, 0, BufferSize, SocketFlags.None, new AsyncCallback(ReceivData), clientSocket);
            }
            catch (SocketException e)
            {
                RaiseOnError("开始异步接收数据方法错误SocketException：" + e.Message);
                this.CloseBySocketError();
            }
            catch (ObjectDisposedException e)
            {
                RaiseOnError("开始异步接收数据方法错误ObjectDisposedException：" + e.Message);
                this.CloseBySocketError();
            }
            catch (Exception e)
            {
                RaiseOnError("开始异步接收数据方法错误Exception：" + e.Message);
                this.CloseBySocketError();
            }
        }

        public void Close()
        {
            // Close, ClosePassivity and CloseBySocketError all do nothing when not connected, so
            // the first close reason wins and only one close event is raised; the lock keeps two
            // threads from both closing.
            lock (this)
            {
                if (!Connected) return;
                this.CloseConnection();
            }
            RaiseOnClose("连接已经关闭");
        }

        public void ClosePassivity()
        {
            lock (this)
            {
                if (!Connected) return;
                this.CloseConnection();
            }
            RaiseOnClosePassivity("远程主机关闭了Socket，连接已经关闭");
        }

        public void CloseBySocketError()
        {
            lock (this)
            {
                if (!Connected) return;
                this.CloseConnection();
            }
            RaiseOnSocketErrorClose("网络通信错误，连接已经关闭");
        }

        private void CloseConnection()
        {
            // Shutdown is tried only while the socket still reports Connected; a socket that never
            // connected is just closed.
            if (clientSocket != null)
            {
                if (clientSocket.Connected)
                    clientSocket.Shutdown(SocketShutdown.Both);

                clientSocket.Close();
            }
            // Cleared here rather than in the public close methods, so the connect-failure paths
            // that call this directly also leave the flag false.
            _connected = false;
        }

        public void Send(string cmd)
        {
            // The bytes sent depend on the Encode setting at the time of the call.
            this.Send(Encode.GetBytes(cmd));
        }

        /// <summary>
        /// The parameter hides the receive buffer field; only the caller's array is written.
        /// </summary>
        public void Send(byte[] buffer)
        {
            try
            {
                clientSocket.BeginSend(buffer, 0, buffer.Length, SocketFlags.None, new AsyncCallback(SendData), clientSocket);
                // Raised once the write has been started, not when it completes; a failure on
                // completion is reported later by SendData.
                RaiseOnSend("已经异步发送数据到缓冲区。", this.Encode.GetString(buffer), buffer);
            }
            catch (SocketException e)
            {
                RaiseOnError("开始异步发送数据方法错误SocketException：" + e.Message);
                this.CloseBySocketError();
            }
            catch (ObjectDisposedException e)
            {
                RaiseOnError("开始异步发送数据方法错误ObjectDisposedException：" + e.Message);
                this.CloseBySocketError();
            }
            catch (Exception e)
            {
                // Reached, for example, when Send is called before Connect has set clientSocket.
                // CloseBySocketError then returns at once because _connected is still false, so
                // only OnError is raised.
                RaiseOnError("开始异步发送数据方法错误Exception：" + e.Message);
                this.CloseBySocketError();
            }

        }

        #region 回调函数
        private void ConnRemote(IAsyncResult iar)
        {
            // The socket comes from AsyncState, so this callback works on the socket that started
            // this connect even if Connect has since replaced clientSocket.
            Socket client = (Socket)iar.AsyncState;
            
            try
            {
                client.EndConnect(iar);
                // Set before OnConnect is raised and before the first read, so Connected is
                // already true when handlers run and when a read error tries to close.
                _connected = true;
                RaiseOnConnect("已经成功连接：" + Host + "," + Port.ToString());
                // Starts the receive loop; from here each ReceivData call starts the next read.
                Receive();
            }
            catch (SocketException e)
            {
                RaiseOnConnectFailed("连接到" + Host + "," + Port.ToString() + "错误：" + e.Message);
                // The socket is closed without OnClose; only OnConnectFailed tells callers about
                // the failure.
                this.CloseConnection();
            }
            catch (ObjectDisposedException e)
            {
                RaiseOnConnectFailed("连接到" + Host + "," + Port.ToString() + "错误：" + e.Message);
                this.CloseConnection();
            }
            catch (Exception e)
            {
                RaiseOnConnectFailed("连接到" + Host + "," + Port.ToString() + "错误：" + e.Message);
                this.CloseConnection();
            }
        }

        private void ReceivData(IAsyncResult iar)
        {
            // A read that completes after a local close returns here, so that close does not also
            // raise OnError.
            if (!clientSocket.Connected)return;

            Socket remote = (Socket)iar.AsyncState;
            int recv;

            try
            {
                recv = remote.EndReceive(iar);

                // The socket API reports a zero-byte read when the remote host has shut down its
                // side, and this is handled as a passive close.
                if (recv == 0)
                {
                    this.ClosePassivity();
                    return;
                }

                // Only the recv bytes received are copied and decoded.
                byte[] received = new byte[recv];
                Array.Copy(buffer, received, recv);

                // Each chunk is decoded on its own. TCP keeps no message bounds, so one chunk can
                // hold part of a message or several messages.
                string text = this.Encode.GetString(received);
                RaiseOnReceive("收到数据。", text, received);

                // The next receive is started once the handlers have taken this data, so no later
                // data overtakes it.
                Receive();
            }
            catch (SocketException e)
            {
                RaiseOnError("异步接收数据回调方法错误SocketException：" + e.Message);
                this.CloseBySocketError();
            }
            catch (ObjectDisposedException e)
            {
                RaiseOnError("异步接收数据回调方法错误ObjectDisposedException：" + e.Message);
                this.CloseBySocketError();
            }
            catch (Exception e)
            {
                RaiseOnError("异步接收数据回调方法错误Exception：" + e.Message);
                this.CloseBySocketError();
            }
        }

        private void SendData(IAsyncResult iar)
        {
            Socket remote = (Socket)iar.AsyncState;
            try
            {
                // Completes the write started in Send. Failures here arrive after OnSend has
                // already been raised for that data.
                remote.EndSend(iar);
            }
            catch (SocketException e)
            {
                RaiseOnError("异步发送数据回调方法错误SocketException：" + e.Message);
                this.CloseBySocketError();
            }
            catch (ObjectDisposedException e)
            {
                RaiseOnError("异步发送数据回调方法错误ObjectDisposedException：" + e.Message);
                this.CloseBySocketError();
            }
            catch (Exception e)
            {
                RaiseOnError("异步发送数据回调方法错误Exception：" + e.Message);
                this.CloseBySocketError();
            }
        }
        #endregion

    }
}
