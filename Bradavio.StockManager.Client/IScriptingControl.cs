using System;
using System.Windows.Forms;

namespace Bradavio.StockManager.Client
{
    /// <summary>
    /// 表示一个由脚本操纵的控件
    /// </summary>
    public interface IScriptingControl
    {
        /// <summary>
        /// 内部的WebBrowser的封装
        /// </summary>
        WebBrowser InnerBrowser { get; }
        /// <summary>
        /// 获得ID
        /// </summary>
        Guid ID { get; }
        /// <summary>
        /// 获得或设置父ScriptingControl
        /// </summary>
        IScriptingControl ParentScriptingControl {get;set;}
        /// <summary>
        /// 调用脚本里的方法
        /// </summary>
        /// <param name="scriptName"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        string InvokeScript(string scriptName, params object[] args);
        /// <summary>
        /// 通过脚本关闭
        /// </summary>
        void CloseByScript();
        /// <summary>
        /// 设置主机对象
        /// </summary>
        /// <param name="so"></param>
        void SetScriptObject(ScriptingObject so);
        /// <summary>
        /// 上传库存
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="includeField">包含列</param>
        /// <param name="code">上传库存标记</param>
        /// <param name="backUrl">返回到的网页路条</param>
        void UploadStock(string filePath, string includeField, string code,
            string backUrl);
        /// <summary>
        /// 上传用户信息
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="includeField"></param>
        /// <param name="isCustomer"></param>
        /// <param name="backUrl"></param>
        void UploadCustomer(string filePath, string includeField,bool isCustomer,
            string backUrl);
        /// <summary>
        /// 上传报价信息
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="includeField"></param>
        /// <param name="backUrl"></param>
        void UploadQuotePrice(string filePath, string includeField, string backUrl);
        /// <summary>
        /// 上传订单
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="includeField"></param>
        /// <param name="backUrl"></param>
        void UploadSalesOrder(string filePath, string includeField, string backUrl);
        /// <summary>
        /// 客户端退出
        /// </summary>
        void LogOut();
        /// <summary>
        /// 释放
        /// </summary>
        void Dispose();
        /// <summary>
        /// 设置标题
        /// </summary>
        /// <param name="s"></param>
        void SetCaption(string s);
        /// <summary>
        /// 打开窗体
        /// </summary>
        /// <param name="WindowName"></param>
        void ShowWindow(string WindowName);
        /// <summary>
        /// 获得当前在线用户
        /// </summary>
        /// <returns></returns>
        string GetUsers_Shell();
        /// <summary>
        /// 获得当前客户端已经登陆的用户
        /// </summary>
        /// <returns></returns>
        string GetCurrentUser();
        /// <summary>
        /// 设置返回值
        /// </summary>
        /// <param name="value"></param>
         void Setresult(object value);
         /// <summary>
         /// 获得返回值
         /// </summary>
         /// <returns></returns>
         object GetResult();
         /// <summary>
         /// 获得最后一次请求信息
         /// </summary>
         /// <returns></returns>
         object GetLastRequestInfo();
    }
}
