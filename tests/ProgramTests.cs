/*
 * Exercises the signed-in main form against the servers StandIn starts: the friend list and online
 * status, two-way chat with its local store and history window, offline messages, a rejected
 * password, and stacking notice popups. Each test either signs frmMain in through its own boxes
 * with Ui.SignIn, or signs a bare StockManagerClient in with SignedIn. It then pumps the form's
 * message loop with Ui.Pump until the expected text appears. The tests address zhang as user 1001,
 * li as 1002 and wang as 1003. Forms and clients are closed in finally blocks, so each test ends
 * with its sessions closed even when an assertion fails.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Bradavio.StockManager.Client;
using Bradavio.StockManager.Client.Data;
using Bradavio.StockManager.Protocol.CmdParameters.V1;
using Xunit;

namespace Bradavio.StockManager.Tests
{
    public class ProgramTests
    {
        /// <summary>
        /// Signs a bare client in and blocks until OnLogin fires, within the 10-second limit of
        /// StandIn.Wait. Each incoming instant message's text is added to received, so callers read
        /// the chat from that collection. Both handlers are attached before Login, so no event
        /// raised during sign-in is missed.
        /// </summary>
        static StockManagerClient SignedIn(string user, BlockingCollection<string> received)
        {
            StockManagerClient client = StandIn.NewClient();
            var logined = new BlockingCollection<bool>();
            client.OnLogin += (s, e) => logined.Add(true);
            client.OnMsgReceived += (s, e) => received.Add(e.InstantMessage.Message);
            client.Login(user, "123456");
            StandIn.Wait(logined);
            return client;
        }

        [Fact]
        public void SignInListsFriendsAndFollowsTheirStatus()
        {
            frmMain main = Ui.SignIn("zhang", "123456");
            try
            {
                ListBox friends = Ui.Find<ListBox>(main, "lstFriends");
                // The friend list fills asynchronously after sign-in, so messages are pumped until
                // both entries arrive before the sign-in panel is checked.
                Ui.Pump(() => friends.Items.Count == 2);
                Assert.False(Ui.Find<Panel>(main, "panLogin").Visible);
                // Each entry reads as display name, then user name in parentheses, then status;
                // both friends show offline because no other client is signed in yet.
                Assert.Equal(new object[] { "李四(li) 离线", "王五(wang) 离线" }, friends.Items.Cast<object>().ToArray());

                // Signing li in through a second client must turn the first entry online, and
                // closing that client must turn it back, so frmMain is shown to follow status
                // changes from the server.
                StockManagerClient li = SignedIn("li", new BlockingCollection<string>());
                Ui.Pump(() => (string)friends.Items[0] == "李四(li) 在线");
                li.Close();
                Ui.Pump(() => (string)friends.Items[0] == "李四(li) 离线");
            }
            finally { main.Close(); }
        }

        [Fact]
        public void ChatGoesBothWaysAndIsStored()
        {
            var received = new BlockingCollection<string>();
            StockManagerClient li = SignedIn("li", received);
            frmMain main = Ui.SignIn("zhang", "123456");
            try
            {
                Ui.Pump(() => Ui.Find<ListBox>(main, "lstFriends").Items.Count == 2);
                // li's message to zhang should make frmMain open a chat form whose title holds
                // li's display name. chat is assigned inside the predicate, so the form found on
                // the last poll is kept.
                li.SendMessage(new MessageParameter { FromUserID = 1002, ToUserID = 1001, SendTime = DateTime.Now, Message = "货到了吗" });
                Form chat = null;
                Ui.Pump(() => (chat = Ui.OpenForm("frmChat", "李四")) != null && Ui.Find<RichTextBox>(chat, "rtxtChat").Text.Contains("货到了吗"));

                RichTextBox send = Ui.Find<RichTextBox>(chat, "rtxtSend");
                send.Focus();
                send.Text = "明天到";
                // Sent with Ctrl+Enter pressed in the input box, which is left empty.
                Process keys = Process.Start("xdotool", "key --window " + send.Handle + " ctrl+Return");
                // An external xdotool process delivers the key press, and the form only sees it
                // while messages are pumped. The loop therefore waits for the process to exit and
                // for li's client to receive the text.
                Ui.Pump(() => keys.HasExited && received.Count > 0);
                Assert.Equal("明天到", StandIn.Wait(received));
                Assert.Equal("", send.Text);

                // The test expects the stored conversation newest first, so the reply comes before
                // the incoming message among the first two.
                MessageList stored = StockManagerClientDB.GetMsg(new MessageList { CompanyID = 1, UserID = 1001, ChatToUserID = 1002 });
                Assert.Equal(new[] { "明天到", "货到了吗" }, stored.Messages.Take(2).Select(m => m.Message).ToArray());
                // ShowMsgHistory opens a form with an empty Name whose title contains 聊天记录.
                // OpenForm finds it by that empty name, and its first control holds the rendered
                // history.
                main.ShowMsgHistory(1002);
                Form history = Ui.OpenForm("", "聊天记录");
                Assert.Contains("李四(li)", history.Controls[0].Text);
                Assert.Contains("明天到", history.Controls[0].Text);
                history.Close();
            }
            finally
            {
                main.Close();
                li.Close();
            }
        }

        [Fact]
        public void OffLineMessagesOpenChatsAndSendingToOffLineIsNoted()
        {
            // wang sends while zhang is signed out. Waiting for OnOffMsgSaved makes sure the
            // server has stored the message before wang disconnects.
            StockManagerClient wang = SignedIn("wang", new BlockingCollection<string>());
            var saved = new BlockingCollection<string>();
            wang.OnOffMsgSaved += (s, e) => saved.Add(e.Message);
            wang.SendMessage(new MessageParameter { FromUserID = 1003, ToUserID = 1001, SendTime = DateTime.Now, Message = "请回电" });
            StandIn.Wait(saved);
            wang.Close();

            // Signing zhang in afterwards should deliver the stored message and open a chat form
            // for wang with no user action.
            frmMain main = Ui.SignIn("zhang", "123456");
            try
            {
                Form chat = null;
                Ui.Pump(() => (chat = Ui.OpenForm("frmChat", "王五")) != null && Ui.Find<RichTextBox>(chat, "rtxtChat").Text.Contains("请回电"));

                // btnSend_Click is invoked directly. Because wang is now offline, the chat box
                // should get the notice that the message was stored instead of delivered.
                Ui.Find<RichTextBox>(chat, "rtxtSend").Text = "好的";
                Ui.Call(chat, "btnSend_Click", null, EventArgs.Empty);
                Ui.Pump(() => Ui.Find<RichTextBox>(chat, "rtxtChat").Text.Contains("好友不在线，已经储存消息未离线留言！"));
            }
            finally { main.Close(); }
        }

        [Fact]
        public void WrongPasswordKeepsTheSignInBoxes()
        {
            frmMain main = Ui.SignIn("zhang", "654321");
            try
            {
                // With the wrong password the status label shows the error text, the sign-in panel
                // stays visible and the friend list stays hidden.
                Ui.Pump(() => Ui.Find<Label>(main, "lblStatus").Text == "用户名或密码错误，请检查您输入的用户名及密码！");
                Assert.True(Ui.Find<Panel>(main, "panLogin").Visible);
                Assert.False(Ui.Find<ListBox>(main, "lstFriends").Visible);
            }
            finally { main.Close(); }
        }

        [Fact]
        public void NoticesStackAndCloseOut()
        {
            NotifyManage notices = new NotifyManage();
            // NotifyManage keeps its open popups in a private NotifyList. The field is read by
            // reflection so each popup can be seen as it is added and removed.
            var open = (List<frmNotify>)typeof(NotifyManage).GetField("NotifyList", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(notices);
            notices.Notify("好友上线提醒", "李四 上线了");
            frmNotify first = open[0];
            // The first popup's Top is polled until it is positive. The second popup must settle
            // exactly one popup height above the first: a first popup at Top 600 with Height 100
            // puts the second at 500.
            Ui.Pump(() => first.Top > 0);
            notices.Notify("好友上线提醒", "王五 上线了");
            frmNotify second = open[1];
            Ui.Pump(() => second.Top == first.Top - first.Height);

            // Closing a popup removes it from NotifyList, leaving only the first popup and then
            // none.
            second.Close();
            Assert.Equal(new[] { first }, open);
            first.Close();
            Assert.Empty(open);
        }
    }
}
