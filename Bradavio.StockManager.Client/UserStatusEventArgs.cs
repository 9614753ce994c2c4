/*
 * Event arguments that carry a UserStatusParameter along with the work message handed to the
 * WorkEventArgs base.
 */
using Bradavio.StockManager.Protocol.CmdParameters.V1;

namespace Bradavio.StockManager.Client
{
    #region 事件、委托，自定义数据类等声明
    /// <summary>
    /// 用户状态事件的参数类
    /// </summary>
    public class UserStatusEventArgs : WorkEventArgs
    {
        private UserStatusParameter _userStatus;

        public UserStatusParameter UserStatus
        {
            get { return _userStatus; }
            set { _userStatus = value; }
        }
        /// <summary>
        /// The status is stored as given, null included, and the setter can replace it later.
        /// </summary>
        public UserStatusEventArgs(string workMsg, UserStatusParameter userStatus)
            : base(workMsg)
        {
            this._userStatus = userStatus;
        }
    }
    #endregion
}
