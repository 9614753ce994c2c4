/*
 * Heartbeat payload, serialized under a CmdParameter XML root, carrying usage-time integers, a
 * company status code and service start and end times.
 */
using System.Xml.Serialization;

namespace Bradavio.StockManager.Protocol.CmdParameters.V1
{
	[System.Serializable()]
	[XmlRootAttribute("CmdParameter")]
	public class HeartBeatParameter : Parameter
	{
		public int UseBeginTime;
		public int UseEndTime;
		public short CompanyStatus;
		public System.DateTime ServiceBeginTime;
		public System.DateTime ServiceEndTime;

	}
}
