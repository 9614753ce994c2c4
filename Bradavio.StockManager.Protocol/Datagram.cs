/*
 * Represents one protocol packet and converts it between an object and XML text. ExtractDatagram
 * loads the text with external resolution off and requires integer Cmd, Version and Seq. It copies
 * the CmdParameter element as raw XML and reads optional UDP host and port elements. It then maps
 * the code to a command object and builds the instance. The XML property writes back only Cmd,
 * Version, Seq and Data. Both directions share the static element-name fields, so changing one
 * changes parsing and output together.
 */
using System;
using System.Xml;
using Bradavio.StockManager.Protocol.Commands;

namespace Bradavio.StockManager.Protocol
{
	[Serializable()]
	public class Datagram
	{
		#region static members
		/// <summary>
		/// 从 Xml 中创建Datagram
		/// </summary>
		/// <param name="xml">Xml 字符串</param>
		public static Datagram ExtractDatagram(string xml)
		{
			XmlDocument doc = new XmlDocument();
			// A null resolver stops LoadXml from fetching external DTDs or entities.
			doc.XmlResolver = null;
			try
			{
				doc.LoadXml(xml);
			}
			catch(Exception exp)
			{
				throw new XmlException("解析通讯报错误，不能载入Xml：" + exp.Message);
			}
			int Cmd,Ver,Seq;
			string Data = "";
			string UdpFromHost = "";
			string UdpToHost = "";
			int UdpFromPort = 0;
			int UdpToPort = 0;

			XmlNode node;
			//Cmd 
			try
			{
				// A missing element makes node null, so InnerText throws. Non-numeric text makes
				// Convert.ToInt32 throw. Both are rewrapped as XmlException, and Version and Seq
				// follow the same path.
				node = doc.SelectSingleNode("/" + XmlRoot + "/" + XmlCmd);
				Cmd = Convert.ToInt32(node.InnerText);
			}
			catch(Exception exp)
			{
				throw new XmlException("解析通讯报错误，不能读取Cmd：" + exp.Message);
			}

			//Version
			try
			{
				node = doc.SelectSingleNode("/" + XmlRoot + "/" + XmlVersion);
				Ver = Convert.ToInt32(node.InnerText);
			}
			catch(Exception exp)
			{
				throw new XmlException("解析通讯报错误，不能读取Version：" + exp.Message);
			}

			//Sequence
			try
			{
				node = doc.SelectSingleNode("/" + XmlRoot + "/" + XmlSequence);
				Seq = Convert.ToInt32(node.InnerText);
			}
			catch(Exception exp)
			{
				throw new XmlException("解析通讯报错误，不能读取Sequence：" + exp.Message);
			}

			//Data 
			try
			{
				node = doc.SelectSingleNode("/" + XmlRoot + "/" + XmlDatagram);
				// Attributes on the original element are dropped, because only InnerXml is kept
				// and then rewrapped in bare CmdParameter tags. A missing element throws on null
				// and leaves Data empty.
				Data = "<" + XmlDatagram + ">" + node.InnerXml + "</" + XmlDatagram + ">";
			}
			catch
			{
				Data = "";
			}
			//UdpFromHost
			try
			{
				node = doc.SelectSingleNode("/" + XmlRoot + "/UdpFromHost");
				// A missing element yields "" instead of an exception.
				UdpFromHost = node == null ? "" : node.InnerText;
			}
			catch
			{
				UdpFromHost = "";
			}

			//UdpToHost
			try
			{
				node = doc.SelectSingleNode("/" + XmlRoot + "/UdpToHost");
				UdpToHost = node == null ? "" : node.InnerText;
			}
			catch
			{
				UdpToHost = "";
			}

			//UdpFromPort
			try
			{
				node = doc.SelectSingleNode("/" + XmlRoot + "/UdpFromPort");
				// A missing element becomes "", which makes Convert.ToInt32 throw FormatException.
				// Missing or non-numeric ports therefore fall back to 0.
				UdpFromPort = Convert.ToInt32(node == null ? "" : node.InnerText);
			}
			catch
			{
				UdpFromPort = 0;
			}

			//UdpToPort
			try
			{
				node = doc.SelectSingleNode("/" + XmlRoot + "/UdpToPort");
				UdpToPort = Convert.ToInt32(node == null ? "" : node.InnerText);
			}
			catch
			{
				UdpToPort = 0;
			}

			#region create command
			IStockManagerCommand cmd;
			// Codes 200–202, 300 and 400–403 map to fixed StockManagerCommand instances and ignore
			// the parsed version. Every other code goes to CommandFactory together with Ver.
			switch (Cmd)
			{
				case 200 :
					cmd = StockManagerCommand.Welcome ;
					break;
				case 201 :
					cmd = StockManagerCommand.VersionSupport;
					break;
				case 202 :
					cmd = StockManagerCommand.CmdSupport;
					break;
				case 300 :
					cmd = StockManagerCommand.CloseConnetion;
					break;
				case 400 :
					cmd = StockManagerCommand.UnknowCommand;
					break;
				case 401 :
					cmd = StockManagerCommand.UnHandleCommand;
					break;
				case 402 :
					cmd = StockManagerCommand.OverMaxConnections;
					break;
				case 403 :
					cmd = StockManagerCommand.InvailidConnection;
					break;
				default :
					try
					{
						cmd = CommandFactory.CreateCommand(Cmd, Ver);
					}
					catch(Exception exp)
					{
						// Any factory failure becomes UnknowCommandException carrying the version
						// and code.
						throw new UnknowCommandException("不能识别的命令：" + exp.Message,Ver,Cmd);
					}
					break;
			}
			#endregion

			// The UDP values are assigned afterwards because the constructor takes only command,
			// sequence and data.
			Datagram dg = new Datagram(cmd,Seq,Data);
			dg.UdpFromHost = UdpFromHost;
			dg.UdpFromPort = UdpFromPort;
			dg.UdpToHost = UdpToHost;
			dg.UdpToPort = UdpToPort;

			return dg;
		}

		/// <summary>
		/// These are public and mutable. ExtractDatagram and XML both read them at call time.
		/// </summary>
		public static string XmlRoot = "Datagram";
		public static string XmlCmd = "Cmd";
		public static string XmlVersion = "Version";
		public static string XmlSequence = "Seq";
		public static string XmlDatagram = "CmdParameter";
		#endregion
		#region private members
		/// <summary>
		/// Seqence
		/// </summary>
		private int _Sequence;

		#endregion
		#region instance interface

		/// <summary>
		/// 命令
		/// </summary>
		private IStockManagerCommand _command;

		/// <summary>
		/// data
		/// </summary>
		private string _Data = "";

		/// <summary>
		/// UDP To Host
		/// </summary>
		private string _UdpToHost = "";

		/// <summary>
		/// UDP To Port
		/// </summary>
		private int _UdpToPort = 0;

		/// <summary>
		/// UDP From Host
		/// </summary>
		private string _UdpFromHost = "";

		/// <summary>
		/// UDP From Port
		/// </summary>
		private int _UdpFromPort = 0;


		#region constructor
		/// <summary>
		/// No arguments are checked here. XML dereferences Command, so a null cmd fails only when
		/// the packet is serialized.
		/// </summary>
		public Datagram(IStockManagerCommand cmd, int sequence, string data)
		{
			_command = cmd;
			_Sequence = sequence;
			_Data = data;
		}
		#endregion

		#region properties

		/// <summary>
		/// Virtual, so a subclass can change the output without touching the XML property.
		/// </summary>
		public virtual string getXML()
		{
			return XML;
		}
		/// <summary>
		/// 命令 (读取)
		/// </summary>
		public IStockManagerCommand Command
		{
			get
			{
				return _command;
			}
		}

		/// <summary>
		/// 数据包序号 (读取)
		/// </summary>
		public int Sequence
		{
			get
			{
				return _Sequence;
			}
		}

		/// <summary>
		/// 包内容 (读取及设置)
		/// </summary>
		public string Data
		{
			get
			{
				return _Data;
			}
			// The value is inserted into XML verbatim, so it must be a well-formed fragment or
			// empty.
			set
			{
				_Data = value;
			}
		}

		/// <summary>
		/// The four UDP properties default to "" and 0. They are filled only by ExtractDatagram and
		/// are never written into XML.
		/// </summary>
		public string UdpToHost
		{
			get
			{
				return _UdpToHost;
			}
			set
			{
				_UdpToHost = value;
			}
		}

		public int UdpToPort
		{
			get
			{
				return _UdpToPort;
			}
			set
			{
				_UdpToPort = value;
			}
		}

		public string UdpFromHost
		{
			get
			{
				return _UdpFromHost;
			}
			set
			{
				_UdpFromHost = value;
			}
		}

		public int UdpFromPort
		{
			get
			{
				return _UdpFromPort;
			}
			set
			{
				_UdpFromPort = value;
			}
		}
		/// <summary>
		/// 以 Xml 的方式表述类
		/// </summary>
		public string XML
		{
			get
			{
				// Version comes from Command.Version, not from the parsed Ver, so re-serializing a
				// fixed-code packet can change its version. For example, Code 501, Version 1,
				// Sequence 7 and Data "<CmdParameter/>" produce
				// "<Datagram><Cmd>501</Cmd><Version>1</Version><Seq>7</Seq><CmdParameter/></Datagram>".
				return "<" + XmlRoot + "><" + XmlCmd + ">" + Command.Code + "</" + XmlCmd + "><" + XmlVersion + ">" + Command.Version + "</" + XmlVersion + 
					"><" + XmlSequence + ">" + Sequence + "</" + XmlSequence + ">" + Data + "</" + XmlRoot + ">";
			}
		}

		#endregion
		#endregion
	}
}
