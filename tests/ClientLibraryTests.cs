/*
 * Checks two client-side stores. First, StockManagerConfig must come back unchanged through a file
 * and through an XML string. Second, StockManagerClientDB must list chat partners and page one
 * conversation newest first. The message test writes to the IM.data database beside the test
 * binaries, which rows from earlier runs may already hold, so it works with random user ids.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using Bradavio.StockManager.Client;
using Bradavio.StockManager.Client.Data;
using Bradavio.StockManager.Protocol.CmdParameters.V1;
using Xunit;

namespace Bradavio.StockManager.Tests
{
    public class ClientLibraryTests
    {
        [Fact]
        public void ConfigSurvivesFileAndString()
        {
            StockManagerConfig config = new StockManagerConfig();
            config.Host = "127.0.0.1";
            config.Port = 8700;
            config.UploaderServer = "127.0.0.1:8701";
            config.HeartBeatTime = 30;
            string path = Path.GetTempFileName();

            // Path.GetTempFileName has already created path as an empty file, but this path does
            // not exist yet, so Save2File is run both over an existing file and onto a new one.
            string fresh = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");

            StockManagerConfig.Save2File(config, path);
            StockManagerConfig.Save2File(config, fresh);
            StockManagerConfig loaded = StockManagerConfig.LoadFromFile(path);
            StockManagerConfig fromString = StockManagerConfig.LoadFromXmlString(StockManagerConfig.SaveToXmlString(config));

            Assert.Equal(8700, loaded.Port);
            Assert.Equal(8700, StockManagerConfig.LoadFromFile(fresh).Port);
            Assert.Equal("http://127.0.0.1:8701", loaded.UploaderServer);
            Assert.Equal("127.0.0.1", fromString.Host);
            Assert.Equal(30, fromString.HeartBeatTime);
        }

        static UserInfo User(int id, string name)
        {
            UserInfo u = new UserInfo();
            u.UserID = id;
            u.UserName = name;
            u.RealName = name.ToUpper();
            u.CompanyID = 5;
            return u;
        }

        [Fact]
        public void MessageStoreListsPartnersAndPagesNewestFirst()
        {
            StockManagerClientDB.InitDB();
            // Random ids keep this run's rows apart from rows that other runs left in IM.data, and
            // ann and bob take the next two ids.
            int me = new Random().Next(100000, 900000);
            UserInfo self = User(me, "self"), ann = User(me + 1, "ann"), bob = User(me + 2, "bob");
            // The oldest line with ann is a stored row whose XML can't be read.
            using (SQLiteConnection db = new SQLiteConnection("Data Source=" + AppDomain.CurrentDomain.BaseDirectory + "IM.data"))
            {
                db.Open();
                SQLiteCommand insert = db.CreateCommand();
                // This row's Message is an unclosed tag, so it counts as part of the conversation
                // with ann but is expected to be missing from the messages returned.
                insert.CommandText = "insert into Msg (UserID,CompanyID,SenderUserID,SenderUserName,ReceiverUserID,ReceiverUserName,Message,TransTime)"
                    + " values (@UserID,5,@UserID,'self',@AnnID,'ann','<CmdParameter>',@TransTime)";
                insert.Parameters.AddWithValue("@UserID", me);
                insert.Parameters.AddWithValue("@AnnID", ann.UserID);
                insert.Parameters.AddWithValue("@TransTime", DateTime.Now);
                insert.ExecuteNonQuery();
            }
            // Even i go from self to ann and odd i come back, so line0, line2 and line4 are sent
            // and line1 and line3 are received; with the raw row, the conversation with ann holds
            // six messages.
            for (int i = 0; i < 5; i++)
            {
                MessageParameter m = new MessageParameter();
                m.Message = "line" + i;
                m.TransTime = DateTime.Now;
                if (i % 2 == 0) StockManagerClientDB.SaveMsg(me, self, ann, m);
                else StockManagerClientDB.SaveMsg(me, ann, self, m);
            }
            StockManagerClientDB.SaveMsg(me, bob, self, new MessageParameter { Message = "hi" });

            IList<UserInfo> partners = StockManagerClientDB.GetMsgUsers(5, me);
            MessageList page = StockManagerClientDB.GetMsg(new MessageList { CompanyID = 5, UserID = me, ChatToUserID = ann.UserID, PageSize = 2, PageIndex = 2 });

            Assert.Equal(new[] { ann.UserID, bob.UserID }, new[] { partners[0].UserID, partners[1].UserID });
            // Six messages at two per page make three pages; newest first, page 2 holds line2 and
            // line1, and page 3 holds line0 and the unreadable row.
            Assert.Equal(6, page.MessageCount);
            Assert.Equal(3, page.PageCount);
            Assert.Equal(new[] { "line2", "line1" }, page.Messages.ConvertAll(x => x.Message).ToArray());
            page.PageIndex = 3;
            // Page 3 gives only line0: the unreadable row counts in MessageCount but is dropped
            // from Messages.
            Assert.Equal(new[] { "line0" }, StockManagerClientDB.GetMsg(page).Messages.ConvertAll(x => x.Message).ToArray());
        }
    }
}
