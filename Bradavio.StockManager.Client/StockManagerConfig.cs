/*
 * Holds the client's local settings as public fields and converts them to and from XML with
 * XmlSerializer, either as a string or as a UTF-8 file. Each conversion catches any failure and
 * rethrows it as a plain Exception with its own message, so callers need only one catch.
 * LoadFromFile also adds a missing scheme to UploaderServer after reading.
 */
using System;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace Bradavio.StockManager.Client
{
    /// <summary>
    /// 进销存系统本地配置信息。
    /// </summary>
    public class StockManagerConfig
    {
        /// <summary>
        /// 服务器IP
        /// </summary>
        public string Host;

        /// <summary>
        /// 服务器端口
        /// </summary>
        public int Port;

        /// <summary>
        /// 服务器Web地址
        /// </summary>
        public string WebHost;

        /// <summary>
        /// 数据上传、自动更新服务器代理地址
        /// </summary>
        public string UploaderServer;

        /// <summary>
        /// 注册服务
        /// </summary>
        public string RegisterUrl;

        /// <summary>
        /// 默认页
        /// </summary>
        public string FirstPage;

        /// <summary>
        /// 心跳周期
        /// </summary>
        public int HeartBeatTime;

        /// <summary>
        /// TCP通信超时时间
        /// </summary>
        public int TimeOut;

        /// <summary>
        /// 测试网络连接的Ping服务，延时用于确定网络是否联通
        /// </summary>
        public string PingHost;

        /// <summary>
        /// 当用户点击系统主窗体关闭按钮时，如果此属性的值为true,则不提示退出系统
        /// </summary>
        public bool NotNotifyMainFormClose;

        /// <summary>
        /// 用户成功登录系统后启用自动连接功新
        /// </summary>
        public bool AutoConnect;

        /// <summary>
        /// 用户点击系统主窗体关闭按钮时，为true则最小化，为false则退出
        /// </summary>
        public bool CloseFormMinimized;

        /// <summary>
        /// 记住用户名
        /// </summary>
        public bool RemeberUsername;

        /// <summary>
        /// 被设为true则写入注册表实现开机启动，否则不开机启动。
        /// </summary>
        public bool AutoRun;

        /// <summary>
        /// 最后一次登录时间，prefix+time形式存放
        /// </summary>
        public string LastLogTime;

        /// <summary>
        /// XML字符串反序列化产生StockManagerConfig对象
        /// </summary>
        public static StockManagerConfig LoadFromXmlString(string xmlStr)
        {
            StockManagerConfig result;
            try
            {
                // The XML is read as text through a UTF-8 reader, so an encoding named in its
                // declaration plays no part in decoding.
                byte[] strBytes = Encoding.UTF8.GetBytes(xmlStr);
                MemoryStream ms = new MemoryStream(strBytes);
                XmlSerializer xs = new XmlSerializer(typeof(StockManagerConfig));
                StreamReader sr = new StreamReader(ms, Encoding.UTF8);
                result = (StockManagerConfig)xs.Deserialize(sr);
                sr.Close();
                ms.Close();
            }
            catch (Exception e)
            {
                // Keeps the original exception as the inner exception, unlike LoadFromFile and
                // Save2File, which pass on only its message.
                throw new Exception("不能通过Xml凡序列化产生对象：" + e.Message, e);
            }

            return result;
        }

        /// <summary>
        /// 把一个StockManagerConfig对象序列化为XML字符串
        /// </summary>
        public static string SaveToXmlString(StockManagerConfig config)
        {
            string result;
            try
            {
                // Serializes by the runtime type of config, so a null config throws here and is
                // rethrown wrapped.
                XmlSerializer xs = new XmlSerializer(config.GetType());
                MemoryStream ms = new MemoryStream();
                XmlWriter xw = XmlWriter.Create(ms);
                xs.Serialize(xw, config);
                // Reads from offset 41 to the end of the stream, so the first 41 bytes written are
                // left out of the returned string.
                byte[] strBytes = new byte[ms.Length - 41];
                ms.Seek(41, SeekOrigin.Begin);
                ms.Read(strBytes, 0, strBytes.Length);
                result = Encoding.UTF8.GetString(strBytes);
                xw.Close();
                ms.Close();
            }
            catch (Exception e)
            {
                throw new Exception("不能保存到Xml字符串：" + e.Message, e);
            }
            return result;
        }

        /// <summary>
        /// 用于从XML文件中读取StockManagerConfig配置
        /// </summary>
        public static StockManagerConfig LoadFromFile(string path)
        {
            StockManagerConfig result;
            try
            {
                XmlSerializer xs = new XmlSerializer(typeof(StockManagerConfig));
                using (StreamReader sr = new StreamReader(path, Encoding.UTF8))
                    result = (StockManagerConfig)xs.Deserialize(sr);
                // A file without an uploader server leaves it null.
                if (result.UploaderServer != null && result.UploaderServer.ToLower().IndexOf("http") < 0)
                {
                    result.UploaderServer = "http://" + result.UploaderServer;
                }
            }
            catch (Exception e)
            {
                // A missing file, bad XML and a failure in the scheme check all end here with the
                // same message prefix.
                throw new Exception("不能读取StockManagerConfig配置文件：" + e.Message);
            }

            return result;
        }

        /// <summary>
        /// 用于保存至XML文件
        /// </summary>
        public static void Save2File(StockManagerConfig config, string path)
        {
            try
            {
                XmlSerializer xs = new XmlSerializer(typeof(StockManagerConfig));

                // Resets the attributes of an existing file to Normal, clearing read-only, so the
                // file can be overwritten. A new file is simply created.
                if (File.Exists(path))
                    File.SetAttributes(path, FileAttributes.Normal);

                // Append is false, so an existing file is overwritten from the start and its
                // previous content is not kept.
                using (StreamWriter sw = new StreamWriter(path, false, Encoding.UTF8))
                    xs.Serialize(sw, config);
            }
            catch (Exception e)
            {
                throw new Exception("不能保存StockManagerConfig配置文件：" + e.Message);
            }
        }
    }
}
