using System.Xml.Serialization;

namespace Bradavio.StockManager.Protocol.CmdParameters.V1
{
	[System.Serializable()]
	[XmlRootAttribute("CmdParameter")]
	public class LoginReqParameter : Parameter
	{
		#region instance members

		/// <summary>
		/// The MD5 of pwd
		/// </summary>
		public string PwdMD5;

		/// <summary>
		/// The Identity of computer
		/// </summary>
		public string ComputerIdentity;
		#endregion

	}
}
