/*
 * Fixed set of connection-level command descriptors exposed as static read-only instances, each
 * with version 0. Every property only returns the value given at construction, and the constructor
 * is internal.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands
{
    [Serializable]
    public class StockManagerCommand :IStockManagerCommand
    {
        /// <summary>
        /// Written only by the constructor, so a descriptor does not change after creation.
        /// </summary>
        private int mCode;
        private string mName;
        private int mVersion;
        private string mDescription;

 public int Code
 {
  get { return mCode; }
 }

 public string Name
 {
  get { return mName; }
 }

 public int Version
 {
  get { return mVersion; }
 }

 public string Description
 {
  get { return mDescription; }
 }

 /// <summary>
 /// Only this assembly can build descriptors; elsewhere the static fields below are the only
 /// instances.
 /// </summary>
 internal StockManagerCommand(int code, string name, int ver, string desc)
 {
  mCode = code;
  mName = name;
  mVersion = ver;
  mDescription = desc;
 }

 public static readonly StockManagerCommand Welcome = new StockManagerCommand(
  200,
  "Welcome",
  0,
  "欢迎");

 public static readonly StockManagerCommand VersionSupport = new StockManagerCommand(
  201,
  "VersionSupport",
  0,
  "通讯版本支持");

 public static readonly StockManagerCommand CmdSupport = new StockManagerCommand(
  202,
  "CmdSupport",
  0,
  "通讯命令支持");


 public static readonly StockManagerCommand CloseConnetion = new StockManagerCommand(
  300,
  "CloseConnetion",
  0,
  "连接将被关闭");


 public static readonly StockManagerCommand UnknowCommand = new StockManagerCommand(
  400,
  "UnknowCommand",
  0,
  "不能识别的命令");


 public static readonly StockManagerCommand UnHandleCommand = new StockManagerCommand(
  401,
  "UnHandleCommand",
  0,
  "不能处理的命令");

 public static readonly StockManagerCommand OverMaxConnections = new StockManagerCommand(
  402,
  "OverMaxConnections",
  0,
  "已经达到最大连接数，请求被拒绝");

 public static readonly StockManagerCommand InvailidConnection = new StockManagerCommand(
  403,
  "InvailidConnection",
  0,
  "无效、非法的连接");
    }
}
