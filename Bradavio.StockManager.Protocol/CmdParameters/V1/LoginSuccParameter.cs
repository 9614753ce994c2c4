/*
 * Login-success payload, serialized as CmdParameter, that keeps every field inherited from
 * UserInfo and adds two integer usage-time bounds.
 */
using System.Xml.Serialization;
using Bradavio.StockManager.Protocol.CmdParameters.V1;

namespace Bradavio.StockManager.Protocol.CmdParameters.V1
{
	[System.Serializable()]
	[XmlRootAttribute("CmdParameter")]
	public class LoginSuccParameter : UserInfo 
	{
		#region instance members
		public int UseBeginTime;
		public int UseEndTime;
		#endregion
	}
}
