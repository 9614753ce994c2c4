/*
 * Payload for uploading quote records, holding a total count, a start and end index, and a
 * QuotePriceInfo list that starts empty.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Bradavio.StockManager.Protocol.CmdParameters.V1
{
    /// <summary>
    /// 上传询价参数
    /// </summary>
    [Serializable]
    [XmlRoot("CmdParameter")]
    public class UploadQuotePriceParameter : Parameter
    {
        public UploadQuotePriceParameter() { }
        /// <summary>
        /// The count comes first here, although the fields are declared with it first too; for
        /// example (120, 0, 49) gives TotalCount 120, StartIndex 0, EndIndex 49.
        /// </summary>
        public UploadQuotePriceParameter(int count,int start,int end)
        {
            StartIndex = start;
            EndIndex = end;
            TotalCount = count;
        }
        /// <summary>
        /// 询价记录总数
        /// </summary>
        public int TotalCount;
        public int StartIndex;
        public int EndIndex;
        public List<QuotePriceInfo> Quotelist = new List<QuotePriceInfo>();
    }
}
