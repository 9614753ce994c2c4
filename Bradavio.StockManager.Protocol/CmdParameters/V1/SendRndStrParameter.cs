/*
 * Company id and random-string payload, serialized as CmdParameter, with RndStr starting empty
 * rather than null.
 */
using System.Xml.Serialization;

namespace Bradavio.StockManager.Protocol.CmdParameters.V1
{
	[System.Serializable()]
	[XmlRootAttribute("CmdParameter")]
	public class SendRndStrParameter : Parameter
	{
		public int CompanyID;
		public string RndStr = "";
	}
}
