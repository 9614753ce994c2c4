/*
 * User-list payload serialized as CmdParameter, with the list created up front so it is never
 * null.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Bradavio.StockManager.Protocol.CmdParameters.V1
{
	[System.Serializable()]
	[XmlRootAttribute("CmdParameter")]
	public class UserInfoListParameter : Parameter
	{
		public List<UserInfo> Users = new List<UserInfo>();
	}
}
