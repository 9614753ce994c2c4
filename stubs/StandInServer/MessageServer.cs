// Stand-in for the company's message server, which can't be had here. It signs users in from
// users.txt beside it (user name and password only: it issues and checks no licence, serial
// number or machine id) and does the server's work over the datagram protocol: friend lists,
// online status, message routing, offline messages, heartbeat, use-time end and the stock,
// customer and quote uploads, answering each batch with its own start and end index.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Bradavio.StockManager.Client;
using Bradavio.StockManager.Protocol;
using Bradavio.StockManager.Protocol.CmdParameters;
using Bradavio.StockManager.Protocol.CmdParameters.V1;
using Bradavio.StockManager.Protocol.Commands;

namespace Bradavio.StockManager.StandIn
{
    public class StandInUser
    {
        public int CompanyID, UserID, UseBeginTime, UseEndTime;
        public string UserName, RealName, Password;
    }

    public class MessageServer
    {
        class Session
        {
            public TcpClient Tcp;
            public StandInUser User;
            public string RndStr;
            public bool Logined;
        }

        readonly List<StandInUser> users = new List<StandInUser>();
        readonly List<Session> sessions = new List<Session>();
        readonly Dictionary<int, List<MessageParameterWithUserInfo>> offline = new Dictionary<int, List<MessageParameterWithUserInfo>>();
        TcpListener listener;

        public MessageServer(string usersFile)
        {
            foreach (string line in File.ReadAllLines(usersFile, Encoding.UTF8))
            {
                string[] f = line.Split(',');
                if (line.StartsWith("#") || f.Length < 7) continue;
                users.Add(new StandInUser
                {
                    CompanyID = int.Parse(f[0]), UserID = int.Parse(f[1]), UserName = f[2], RealName = f[3],
                    Password = f[4], UseBeginTime = int.Parse(f[5]), UseEndTime = int.Parse(f[6])
                });
            }
        }

        public void Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient tcp = listener.AcceptTcpClient();
                        new Thread(() => Serve(new Session { Tcp = tcp })) { IsBackground = true }.Start();
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
            lock (sessions) foreach (Session s in sessions.ToArray()) s.Tcp.Close();
        }

        void Serve(Session s)
        {
            lock (sessions) sessions.Add(s);
            Decoder decoder = Encoding.UTF8.GetDecoder();
            StringBuilder text = new StringBuilder();
            byte[] buffer = new byte[8192];
            char[] chars = new char[8192];
            const string end = "</Datagram>";
            try
            {
                NetworkStream stream = s.Tcp.GetStream();
                int n;
                while ((n = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    text.Append(chars, 0, decoder.GetChars(buffer, 0, n, chars, 0));
                    string all = text.ToString();
                    int at;
                    while ((at = all.IndexOf(end)) >= 0)
                    {
                        Handle(s, all.Substring(0, at + end.Length).Replace("\0", ""));
                        all = all.Substring(at + end.Length);
                    }
                    text = new StringBuilder(all);
                }
            }
            catch (Exception) { }
            s.Tcp.Close();
            bool stillOnline;
            lock (sessions)
            {
                sessions.Remove(s);
                stillOnline = s.Logined && Online(s.User.UserID) != null;
            }
            if (s.Logined && !stillOnline) NotifyStatus(s.User, 0);
        }

        Session Online(int userID)
        {
            lock (sessions) return sessions.Find(o => o.Logined && o.User.UserID == userID);
        }

        List<Session> CompanyOnline(StandInUser user)
        {
            lock (sessions) return sessions.FindAll(o => o.Logined && o.User.CompanyID == user.CompanyID && o.User.UserID != user.UserID);
        }

        void Send(Session s, int code, int seq, Parameter p)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(new Datagram(CommandFactory.CreateCommand(code, 1), seq, p == null ? "" : p.XML).XML);
            try
            {
                lock (s) s.Tcp.GetStream().Write(bytes, 0, bytes.Length);
            }
            catch (Exception) { }
        }

        void NotifyStatus(StandInUser user, int loginStatus)
        {
            UserStatusParameter p = new UserStatusParameter();
            Fill(p, user, loginStatus);
            foreach (Session o in CompanyOnline(user)) Send(o, 209000, 0, p);
        }

        static void Fill(UserStatusParameter p, StandInUser u, int loginStatus)
        {
            p.UserID = u.UserID;
            p.UserName = u.UserName;
            p.RealName = u.RealName;
            p.CompanyID = u.CompanyID;
            p.LoginStatus = loginStatus;
        }

        /// <summary>
        /// Drops a connection once the notice just pushed to it has had time to be handled.
        /// </summary>
        static void CloseSoon(Session s)
        {
            ThreadPool.QueueUserWorkItem(_ =>
            {
                Thread.Sleep(1000);
                s.Tcp.Close();
            });
        }

        static int Now
        {
            get { return (int)DateTime.Now.TimeOfDay.TotalSeconds; }
        }

        static bool InWindow(StandInUser u)
        {
            return Now >= u.UseBeginTime && Now < u.UseEndTime;
        }

        static T Read<T>(Datagram dg) where T : Parameter
        {
            try { return Parameter.LoadFromXmlString<T>(dg.Data); }
            catch (Exception) { return null; }
        }

        void Handle(Session s, string xml)
        {
            Datagram dg;
            try { dg = Datagram.ExtractDatagram(xml); }
            catch (Exception) { return; }
            int code = dg.Command.Code, seq = dg.Sequence;
            if (!s.Logined && code != 101000 && code != 101010) return;
            StandInUser me = s.User;
            switch (code)
            {
                case 101000:
                    RndStrReqParameter rnd = Read<RndStrReqParameter>(dg);
                    s.User = rnd == null ? null : users.Find(u => u.UserName == rnd.UserName);
                    if (s.User == null) { Send(s, 401000, seq, null); return; }
                    s.RndStr = Guid.NewGuid().ToString("N");
                    Send(s, 201000, seq, new SendRndStrParameter { CompanyID = s.User.CompanyID, RndStr = s.RndStr });
                    break;
                case 101010:
                    LoginReqParameter login = Read<LoginReqParameter>(dg);
                    if (me == null || login == null || login.PwdMD5 != Util.MD5(s.RndStr + Util.MD5(me.Password)))
                    { Send(s, 401010, seq, null); return; }
                    if (!InWindow(me)) { Send(s, 401012, seq, null); return; }
                    Session old = Online(me.UserID);
                    if (old != null)
                    {
                        old.Logined = false;
                        Send(old, 209020, 0, null);
                        CloseSoon(old);
                    }
                    s.Logined = true;
                    LoginSuccParameter succ = new LoginSuccParameter { UseBeginTime = me.UseBeginTime, UseEndTime = me.UseEndTime };
                    Fill(succ, me, 1);
                    Send(s, 201010, seq, succ);
                    if (old == null) NotifyStatus(me, 1);
                    break;
                case 102010:
                    UserInfoListParameter list = new UserInfoListParameter();
                    foreach (StandInUser u in users.FindAll(u => u.CompanyID == me.CompanyID && u.UserID != me.UserID))
                    {
                        UserInfo info = new UserInfo();
                        Fill(info, u, Online(u.UserID) != null ? 1 : 0);
                        list.Users.Add(info);
                    }
                    Send(s, 202010, seq, list);
                    break;
                case 103000:
                    MessageParameter msg = Read<MessageParameter>(dg);
                    StandInUser to = msg == null ? null : users.Find(u => u.UserID == msg.ToUserID);
                    if (to == null) { Send(s, 403004, seq, null); return; }
                    msg.FromUserID = me.UserID;
                    msg.TransTime = DateTime.Now;
                    Session target = Online(to.UserID);
                    if (target != null)
                    {
                        Send(target, 209010, 0, msg);
                        Send(s, 203000, seq, null);
                        return;
                    }
                    MessageParameterWithUserInfo kept = new MessageParameterWithUserInfo
                    {
                        FromUserID = msg.FromUserID, ToUserID = msg.ToUserID, SendTime = msg.SendTime, TransTime = msg.TransTime,
                        Message = msg.Message, SenderUserName = me.UserName, SenderRealName = me.RealName,
                        ReceiverUserName = to.UserName, ReceiverRealName = to.RealName
                    };
                    lock (offline)
                    {
                        if (!offline.ContainsKey(to.UserID)) offline[to.UserID] = new List<MessageParameterWithUserInfo>();
                        offline[to.UserID].Add(kept);
                    }
                    Send(s, 403000, seq, null);
                    break;
                case 103020:
                    OffLineMsgParameter off = new OffLineMsgParameter();
                    lock (offline)
                    {
                        if (offline.ContainsKey(me.UserID)) off.MsgList = offline[me.UserID];
                        offline.Remove(me.UserID);
                    }
                    Send(s, 203020, seq, off);
                    break;
                case 106010:
                    HeartBeatParameter hb = new HeartBeatParameter { UseBeginTime = me.UseBeginTime, UseEndTime = me.UseEndTime };
                    hb.CompanyStatus = (short)(CompanyOnline(me).Count + 1);
                    Send(s, 206010, seq, hb);
                    if (!InWindow(me))
                    {
                        Send(s, 209100, 0, null);
                        CloseSoon(s);
                    }
                    break;
                case 106000:
                    UploadStockParameter stock = Read<UploadStockParameter>(dg);
                    if (stock == null) { Send(s, 406000, seq, null); return; }
                    foreach (StockInfo r in stock.StockList)
                        Console.WriteLine("{0} 库存: {1} {2} {3} {4} {5}", me.UserName, r.PModel, r.PProductor, r.PProductDate, r.PQuantity, r.PPrice);
                    Send(s, 206000, seq, new UploadStockParameter(stock.TotalCount, stock.StartIndex, stock.EndIndex));
                    break;
                case 106020:
                    UploadCustomerParameter cust = Read<UploadCustomerParameter>(dg);
                    if (cust == null) { Send(s, 406020, seq, null); return; }
                    foreach (CustomerInfo r in cust.CustomerList)
                        Console.WriteLine("{0} {1}: {2} {3} {4} {5}", me.UserName, r.IsCustomer ? "客户" : "供应商", r.Pcode, r.CompanyName, r.Person, r.Tel);
                    Send(s, 206020, seq, new UploadCustomerParameter(cust.TotalCount, cust.StartIndex, cust.EndIndex));
                    break;
                case 106030:
                    UploadQuotePriceParameter quote = Read<UploadQuotePriceParameter>(dg);
                    if (quote == null) { Send(s, 406030, seq, null); return; }
                    foreach (QuotePriceInfo r in quote.Quotelist)
                        Console.WriteLine("{0} 报价: {1} {2} {3} {4}", me.UserName, r.PModel, r.PProductor, r.PQuantity, r.PQuotePrice);
                    Send(s, 206030, seq, new UploadQuotePriceParameter(quote.TotalCount, quote.StartIndex, quote.EndIndex));
                    break;
            }
        }
    }
}
