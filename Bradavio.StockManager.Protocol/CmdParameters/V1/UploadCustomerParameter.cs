/*
 * One batch of customers sent as a CmdParameter XML element, with the overall customer total and
 * this batch's start and end indexes.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using Bradavio.StockManager.Protocol.CmdParameters.V1;

namespace Bradavio.StockManager.Protocol.CmdParameters.V1
{
	[System.Serializable()]
	[XmlRootAttribute("CmdParameter")]
	public class UploadCustomerParameter : Parameter
	{
		/// <summary>
		/// Argument order is count, start, end, which differs from the field order.
		/// </summary>
		public UploadCustomerParameter(int count,int start,int end)
		{
			StartIndex = start;
			EndIndex = end;
			TotalCount = count;
		}
		/// <summary>
		/// XmlSerializer needs this parameterless constructor to deserialize.
		/// </summary>
		public UploadCustomerParameter()
		{
		}
		//Client总数
		public int TotalCount;
		//Client开始索引
		public int StartIndex;
		//Client结束索引
		public int EndIndex;

		/// <summary>
		/// Created up front so deserialized items and callers can add without a null check.
		/// </summary>
		public List<CustomerInfo> CustomerList = new List<CustomerInfo>();
	}
}
