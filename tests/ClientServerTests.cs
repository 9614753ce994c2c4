/*
 * Drives StockManagerClient instances from StandIn.NewClient through login, friend list, instant
 * and offline messages, a forced logout and a heartbeat. Each test attaches its handlers before
 * calling Login, so it misses no event raised during login. The handlers push text into a
 * BlockingCollection, and StandIn.Wait takes the entries one at a time in the order they arrived.
 */
using System.Collections.Concurrent;
using System.Linq;
using Bradavio.StockManager.Client;
using Bradavio.StockManager.Client.Commands;
using Bradavio.StockManager.Protocol.CmdParameters.V1;
using Xunit;

namespace Bradavio.StockManager.Tests
{
    public class ClientServerTests
    {
        [Fact]
        public void LoginGivesUserThenFriendList()
        {
            StockManagerClient client = StandIn.NewClient();
            var events = new BlockingCollection<string>();
            client.OnLogin += (s, e) => events.Add("login " + client.UserID + " " + client.RealName);
            client.OnGetFriendList += (s, e) =>
            {
                foreach (UserInfo u in ((UserInfoListParameter)e.Command.CmdResult).Users) events.Add("friend " + u.UserName);
            };
            client.Login("zhang", "123456");

            // MessageServer's friend list holds the caller's company peers in users.txt order,
            // leaving the caller out, so li comes before wang.
            Assert.Equal("login 1001 张三", StandIn.Wait(events));
            Assert.Equal("friend li", StandIn.Wait(events));
            Assert.Equal("friend wang", StandIn.Wait(events));
            client.Close();
        }

        [Fact]
        public void WrongPasswordFailsLogin()
        {
            StockManagerClient client = StandIn.NewClient();
            var failed = new BlockingCollection<string>();
            client.OnLoginFailed += (s, e) => failed.Add(e.Message);
            client.Login("zhang", "wrong");

            Assert.Equal("用户名或密码错误，请检查您输入的用户名及密码！", StandIn.Wait(failed));
            Assert.False(client.Logined);
            client.Close();
        }

        [Fact]
        public void MessagesReachOnlineAndOfflineUsers()
        {
            StockManagerClient zhang = StandIn.NewClient(), li = StandIn.NewClient(), wang = StandIn.NewClient();
            var events = new BlockingCollection<string>();
            zhang.OnLogin += (s, e) => events.Add("zhang in");
            zhang.OnUserStatusNotify += (s, e) => events.Add("status " + e.UserStatus.UserName + " " + e.UserStatus.LoginStatus);
            zhang.OnOffMsgSaved += (s, e) => events.Add("saved " + ((MessageParameter)e.Command.CmdParameter).ToUserID);
            li.OnLogin += (s, e) => events.Add("li in");
            li.OnMsgReceived += (s, e) => events.Add("li got " + e.InstantMessage.Message + " from " + e.InstantMessage.FromUserID);
            wang.OnGetOffLineMsg += (s, e) =>
            {
                // Only the 留言 message is reported, so other offline messages left for wang add no
                // events.
                foreach (MessageParameterWithUserInfo m in ((OffLineMsgParameter)e.Command.CmdResult).MsgList)
                    if (m.Message == "留言") events.Add("wang got " + m.Message + " from " + m.SenderRealName);
            };
            // wang has no OnLogin handler; it asks for its offline messages once the friend list
            // arrives, and that list follows login without being asked for.
            wang.OnGetFriendList += (s, e) => wang.GetOffLineMessage();

            zhang.Login("zhang", "123456");
            Assert.Equal("zhang in", StandIn.Wait(events));
            li.Login("li", "123456");
            // li's login raises li's own OnLogin and zhang's status notice for li in no fixed
            // order, so the test takes both events before checking them.
            string[] two = { StandIn.Wait(events), StandIn.Wait(events) };
            Assert.Contains("li in", two);
            Assert.Contains("status li 1", two);

            zhang.SendMessage(new MessageParameter { FromUserID = 1001, ToUserID = 1002, Message = "在吗" });
            Assert.Equal("li got 在吗 from 1001", StandIn.Wait(events));
            // 400 copies of a five-character phrase make 2,000 characters, or 6,000 bytes in
            // UTF-8, which checks that a long message arrives whole.
            string longText = string.Concat(Enumerable.Repeat("货到了吗？", 400));
            zhang.SendMessage(new MessageParameter { FromUserID = 1001, ToUserID = 1002, Message = longText });
            Assert.Equal("li got " + longText + " from 1001", StandIn.Wait(events));
            // wang is not logged in, so the server stores this message for later and answers zhang
            // with the offline-saved reply.
            zhang.SendMessage(new MessageParameter { FromUserID = 1001, ToUserID = 1003, Message = "留言" });
            Assert.Equal("saved 1003", StandIn.Wait(events));

            li.Close();
            // When li's connection closes and li has no other session, the server tells zhang that
            // li is offline.
            Assert.Equal("status li 0", StandIn.Wait(events));
            wang.Login("wang", "123456");
            two = new[] { StandIn.Wait(events), StandIn.Wait(events) };
            Assert.Contains("status wang 1", two);
            Assert.Contains("wang got 留言 from 张三", two);
            zhang.Close();
            wang.Close();
        }

        [Fact]
        public void SameUserElsewhereForcesTheFirstOut()
        {
            StockManagerClient first = StandIn.NewClient(), second = StandIn.NewClient();
            var events = new BlockingCollection<string>();
            first.OnLogin += (s, e) => events.Add("first in");
            first.OnForceExit += (s, e) => events.Add(e.Message);
            first.OnClosePassivity += (s, e) => events.Add("closed");
            first.Login("zhao", "123456");
            Assert.Equal("first in", StandIn.Wait(events));

            second.Login("zhao", "123456");

            Assert.Equal("已经相同的用户名在其他电脑登陆，客户端将退出", StandIn.Wait(events));
            string late;
            // After the force-exit notice, no further event may arrive within 500 ms; if one does,
            // the failure message names it.
            Assert.False(events.TryTake(out late, 500), "the server's close is reported too: " + late);
            first.Close();
            second.Close();
        }

        [Fact]
        public void HeartBeatReportsCompanyStatus()
        {
            StockManagerClient client = StandIn.NewClient();
            var online = new BlockingCollection<int>();
            // The heartbeat goes out from the login handler because the server drops every command
            // but the two login steps until the session is logged in.
            client.OnLogin += (s, e) => new HeartBeatCommand(null, client).Send();
            client.OnCompanyStatus += (s, e) => online.Add(e.Param.CompanyStatus);
            client.Login("zhao", "123456");

            // MessageServer sets CompanyStatus to the number of the caller's company peers online
            // plus one, so 1 means zhao is the only one of his company logged in.
            Assert.Equal(1, StandIn.Wait(online));
            client.Close();
        }
    }
}
