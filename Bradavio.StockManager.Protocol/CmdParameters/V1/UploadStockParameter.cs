/*
 * One batch of stock records sent as a CmdParameter XML element, with the overall total and this
 * batch's start and end indexes.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Bradavio.StockManager.Protocol.CmdParameters.V1
{
	[System.Serializable()]
	[XmlRootAttribute("CmdParameter")]
	public class UploadStockParameter : Parameter
	{
		/// <summary>
		/// Arguments arrive as count, start, end.
		/// </summary>
		public UploadStockParameter(int count,int start,int end)
		{
			StartIndex = start;
			EndIndex = end;
			TotalCount = count;
		}
		/// <summary>
		/// Needed by XmlSerializer, which requires a parameterless constructor.
		/// </summary>
		public UploadStockParameter()
		{
		}
		//总数
		public int TotalCount;
		//开始索引
		public int StartIndex;
		//结束索引
		public int EndIndex;
		public List<StockInfo> StockList = new List<StockInfo>();
	}
}
