using System;
using System.Xml.Serialization;
using Bradavio.StockManager.Protocol.CmdParameters;

namespace Bradavio.StockManager.Protocol.CmdParameters.V1
{
    /// <summary>
    /// Sent with 209000 to report a user going online or offline. The fields travel under the root
    /// CmdParameter.
    /// </summary>
    [Serializable]
    [XmlRoot("CmdParameter")]
    public class UserStatusParameter : Parameter
    {
        /// <summary>
        /// 用户编号
        /// </summary>
        public int UserID;
        /// <summary>
        /// 1=上线，0=下线
        /// </summary>
        public int LoginStatus;
        /// <summary>
        /// 用户名称
        /// </summary>
        public string UserName;
        /// <summary>
        /// 真实姓名
        /// </summary>
        public string RealName;
        /// <summary>
        /// 公司ID
        /// </summary>
        public int CompanyID;
        /// <summary>
        /// 0表示系统管理员，1表示经理，2表示销售员
        /// </summary>
        public int UserType;
    }

    /// <summary>
    /// The same fields as UserStatusParameter, but with the root element UserInfo. This lets it be
    /// used as a list item.
    /// </summary>
    [Serializable]
    [XmlRoot("UserInfo")]
    public class UserInfo : UserStatusParameter
    { }
}
