/*
 * Keeps a local SQLite history of chat messages in a file beside the executable. InitDB creates
 * the Msg table when the file is missing, and SaveMsg appends one row per message. GetMsgUsers
 * lists a user's conversation partners, and GetMsg returns one page of a single conversation,
 * using MsgCount for the total. Every row is scoped by an owning UserID and a CompanyID. Each
 * method opens and closes its own connection and swallows database errors, so a failure shows up
 * as an empty list, a count of 0 or an unsaved row, not as an exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data.SQLite;
using System.Data;
using Bradavio.StockManager.Protocol.CmdParameters;
using Bradavio.StockManager.Protocol.CmdParameters.V1;

namespace Bradavio.StockManager.Client.Data
{
    public class StockManagerClientDB
    {
        /// <summary>
        /// Plain concatenation relies on BaseDirectory ending with a path separator.
        /// </summary>
        static string DbFile = AppDomain.CurrentDomain.BaseDirectory + "IM.data";
 

        /// <summary>
        /// Static initializers run in textual order, so DbFile must stay declared above this field
        /// or the string would be built from null.
        /// </summary>
        static string ConnectString = "Data Source=" + DbFile;
        /// <summary>
        /// 获取连接数据库对象
        /// </summary>
        /// <returns></returns>
        static SQLiteConnection GetConnection()
        {
            // Each call returns a new, closed connection; the caller opens and closes it.
            return new SQLiteConnection(ConnectString);
        }
        /// <summary>
        /// 初始化数据库
        /// </summary>
        public static void InitDB()
        {
            // The table is created only when the file is absent, and opening the connection
            // creates the file. An existing file without a Msg table is left as it is.
            if (!File.Exists(DbFile))
            {
                SQLiteConnection cn = new SQLiteConnection(ConnectString);
                SQLiteCommand cmd = cn.CreateCommand();
                cmd.CommandText =
                    "CREATE TABLE [Msg] (" +
                        "[UserID] INTEGER NOT NULL DEFAULT 0," +
                        "[MsgID] INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT," +
                        "[CompanyID] INTEGER NOT NULL DEFAULT 0," +
                        "[SenderUserID] INTEGER NOT NULL DEFAULT 0," +
                        "[SenderUserName] VARCHAR(100)  NOT NULL," +
                        "[SenderRealName] VARCHAR(200)," +
                        "[ReceiverUserID] INTEGER NOT NULL DEFAULT 0," +
                        "[ReceiverUserName] VARCHAR(100)  NOT NULL," +
                        "[ReceiverRealName] VARCHAR(200)," +
                        "[Message] TEXT  NOT NULL," +
                        "[TransTime] DATETIME  NOT NULL" +
                    ");";
                cn.Open();
                cmd.ExecuteNonQuery();
                cn.Close();
            }
        }

        /// <summary>
        /// 将消息保存进本地数据库
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="sendUserInfo"></param>
        /// <param name="toUserInfo"></param>
        /// <param name="msg"></param>
        public static void SaveMsg(int userID,UserInfo sendUserInfo,UserInfo toUserInfo,
            MessageParameter msg)
        {
            // UserID marks whose local history the row belongs to, and CompanyID is taken from the
            // receiver. Message stores the whole parameter as XML, which GetMsg later parses back,
            // so the two must agree on that format.
            SQLiteConnection cn = GetConnection();
            SQLiteCommand cmd = cn.CreateCommand();
            cmd.CommandText = "insert into Msg " +
                            "([UserID],[CompanyID],[SenderUserID],[SenderUserName]," +
                            "[SenderRealName],[ReceiverUserID],[ReceiverUserName],[ReceiverRealName]," +
                            "[Message],[TransTime]) " +
                            "values " +
                            "(@UserID,@CompanyID,@SenderUserID,@SenderUserName," +
                            "@SenderRealName,@ReceiverUserID,@ReceiverUserName,@ReceiverRealName," +
                            "@Message,@TransTime)";
            cmd.Parameters.Clear();
            cmd.Parameters.AddWithValue("@UserID", userID);
            cmd.Parameters.AddWithValue("@CompanyID", toUserInfo.CompanyID);
            cmd.Parameters.AddWithValue("@SenderUserID", sendUserInfo.UserID);
            cmd.Parameters.AddWithValue("@SenderUserName", sendUserInfo.UserName);
            cmd.Parameters.AddWithValue("@SenderRealName", sendUserInfo.RealName);
            cmd.Parameters.AddWithValue("@ReceiverUserID", toUserInfo.UserID);
            cmd.Parameters.AddWithValue("@ReceiverUserName", toUserInfo.UserName);
            cmd.Parameters.AddWithValue("@ReceiverRealName", toUserInfo.RealName);
            cmd.Parameters.AddWithValue("@Message", msg.XML);
            cmd.Parameters.AddWithValue("@TransTime", msg.TransTime);
            // A failure is caught, and the only action is to close the connection; nothing reaches
            // the caller.
            try
            {
                cn.Open();
                cmd.ExecuteNonQuery();
                cn.Close();
            }
            catch
            {
                cn.Close();
            }
            if (cn.State != ConnectionState.Closed)//必须保证关闭连接
                cn.Close();
        }

        /// <summary>
        /// 获取聊天消息用户列表
        /// </summary>
        /// <param name="companyID"></param>
        /// <param name="userID"></param>
        /// <returns></returns>
        public static IList<UserInfo> GetMsgUsers(int companyID, int userID)
        {
            // Grouping by the sender/receiver pair yields one row per direction. A chat between
            // users 5 and 9 gives a 5→9 row and a 9→5 row.
            IList<UserInfo> users
                = new List<UserInfo>();
            DataTable dt = new DataTable();
            SQLiteConnection cn = GetConnection();
            SQLiteCommand cmd = cn.CreateCommand();
            cmd.CommandText = "select * from msg where UserID=@UserID and CompanyID=@CompanyID";
            cmd.CommandText += " group by SenderUserID,ReceiverUserID order by SenderUserName, MsgID desc";
            cmd.Parameters.AddWithValue("@UserID", userID);
            cmd.Parameters.AddWithValue("@CompanyID", companyID);
            cmd.Parameters.AddWithValue("@ReceiverUserID", userID);
            SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd);
            try
            {
                // Fill opens the closed connection and closes it again itself. An error leaves dt
                // empty, so the method returns an empty list.
                adapter.Fill(dt);
            }
            catch
            {
            }
            if (cn.State != ConnectionState.Closed)
                cn.Close();
            foreach (DataRow dr in dt.Rows)
            {
                UserInfo ui = new UserInfo();
                ui.CompanyID = companyID;
                // Each row is mapped to the other party: the receiver when userID sent it,
                // otherwise the sender. Both rows in the example above therefore yield user 9.
                if (userID == int.Parse(dr["SenderUserID"].ToString()))
                {
                    ui.UserID = int.Parse(dr["ReceiverUserID"].ToString());
                    ui.UserName = dr["ReceiverUserName"].ToString();
                    ui.RealName = dr["ReceiverRealName"].ToString();
                }
                else
                {
                    ui.UserID = int.Parse(dr["SenderUserID"].ToString());
                    ui.UserName = dr["SenderUserName"].ToString();
                    ui.RealName = dr["SenderRealName"].ToString();
                }
                // A linear check by UserID lists each partner once, in the order the query
                // returned them.
                bool notListed = true;
                foreach (UserInfo dtui in users)
                {
                    if (dtui.UserID == ui.UserID)
                    {
                        notListed = false;
                        break;
                    }
                }
                if (notListed)
                    users.Add(ui);
            }
            return users;
        }
        /// <summary>
        /// 分页获得消息列表
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public static MessageList GetMsg(MessageList param)
        {
            // Fills param with one page of the conversation between UserID and ChatToUserID in
            // this company, newest first by MsgID. It returns the same instance with MessageCount,
            // PageCount and possibly PageIndex updated.
            DataTable dt = new DataTable();
            SQLiteConnection cn = GetConnection();
            SQLiteCommand cmd = cn.CreateCommand();
            cmd.CommandText = "select * from msg where UserID=@UserID and CompanyID=@CompanyID";
            cmd.CommandText += " and ((SenderUserID=@UserID and ReceiverUserID=@ChatToUserID) " +
                            "or (SenderUserID=@ChatToUserID and ReceiverUserID=@UserID))";
            cmd.CommandText += " order by MsgID desc";
            cmd.Parameters.AddWithValue("@UserID", param.UserID);
            cmd.Parameters.AddWithValue("@CompanyID", param.CompanyID);
            cmd.Parameters.AddWithValue("@ChatToUserID", param.ChatToUserID);
            // The total is counted by a separate query on its own connection before paging.
            param.MessageCount = MsgCount(param);
            // With PageSize 0 or less, no limit is added and every matching message is returned;
            // PageCount and PageIndex stay as the caller set them.
            if (param.PageSize > 0)
            {
                // Ceiling division: 25 messages with PageSize 10 give 2 + 1 = 3 pages.
                param.PageCount = param.MessageCount / param.PageSize
                + ((param.MessageCount % param.PageSize) > 0 ? 1 : 0);
                if (param.PageIndex < 1) param.PageIndex = 1;//PageIndex 从1开始
                // An index past the end is pulled back to the last page, so PageIndex 5 becomes 3
                // in the example above. With zero messages PageCount is 0, so PageIndex ends at 0.
                if (param.PageIndex > param.PageCount) param.PageIndex = param.PageCount;
                int startIndex = (param.PageIndex - 1) * param.PageSize;
                // SQLite's "limit offset,count" form. Page 3 of size 10 gives "limit 20,10", which
                // returns messages 21 to 25 of 25.
                cmd.CommandText += " limit " + startIndex + "," + param.PageSize;
            }
            SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd);
            try
            {
                // A failed query is swallowed and produces an empty page.
                adapter.Fill(dt);
            }
            catch
            {
            }
            if (cn.State != ConnectionState.Closed)//必须保证关闭连接
                cn.Close();
            // Clearing means a reused MessageList holds only this page.
            param.Messages.Clear();
            foreach (DataRow dr in dt.Rows)
            {
                MessageParameter mp = null;
                try
                {
                    mp = Parameter.LoadFromXmlString<MessageParameter>(dr["Message"].ToString());
                }
                // A row whose XML cannot be read is left out of the page.
                catch { continue; }
                // Message text and times come from the stored XML, while the four names come from
                // the row's columns as written by SaveMsg.
                MessageParameterWithUserInfo mp1 = new MessageParameterWithUserInfo();
                mp1.FromUserID = mp.FromUserID;
                mp1.ToUserID =mp.ToUserID;
                mp1.Message = mp.Message;
                mp1.SendTime = mp.SendTime;
                mp1.TransTime = mp.TransTime;
                mp1.SenderUserName = dr["SenderUserName"].ToString();
                mp1.SenderRealName = dr["SenderRealName"].ToString();
                mp1.ReceiverUserName = dr["ReceiverUserName"].ToString();
                mp1.ReceiverRealName = dr["ReceiverRealName"].ToString();
                param.Messages.Add(mp1);
            }
            return param;
        }
        /// <summary>
        /// Uses the same conversation filter as GetMsg. Any failure, including a result that
        /// int.Parse rejects, returns 0.
        /// </summary>
        static int MsgCount(MessageList param)
        {
            SQLiteConnection cn = GetConnection();
            SQLiteCommand cmd = cn.CreateCommand();
            cmd.CommandText = "select count(*) from msg where UserID=@UserID and CompanyID=@CompanyID";
            cmd.CommandText += " and ((SenderUserID=@UserID and ReceiverUserID=@ChatToUserID) " +
                                "or (SenderUserID=@ChatToUserID and ReceiverUserID=@UserID))";
            cmd.Parameters.AddWithValue("@UserID", param.UserID);
            cmd.Parameters.AddWithValue("@CompanyID", param.CompanyID);
            cmd.Parameters.AddWithValue("@ChatToUserID", param.ChatToUserID);
            int msgcount = 0;
            try
            {
                cn.Open();
                msgcount = int.Parse(cmd.ExecuteScalar().ToString());
                cn.Close();
            }
            catch
            {
                cn.Close();
            }
             
            if (cn.State != ConnectionState.Closed)//必须保证关闭连接
                cn.Close();
            return msgcount;
        }
    }
    /// <summary>
    /// Request and result in one object. Callers set CompanyID, UserID, ChatToUserID, PageSize and
    /// a 1-based PageIndex. GetMsg fills MessageCount, PageCount and Messages and may correct
    /// PageIndex.
    /// </summary>
    public class MessageList
    {
        public int CompanyID;
        public int UserID;
        public int ChatToUserID;
        public int PageSize;
        public int PageIndex;
        public int MessageCount;
        public int PageCount;
        /// <summary>
        /// Starts as an empty list, so GetMsg can clear and refill it without a null check.
        /// </summary>
        public List<MessageParameterWithUserInfo> Messages
            = new List<MessageParameterWithUserInfo>();
    }
}
