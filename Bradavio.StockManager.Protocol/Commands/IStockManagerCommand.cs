using System;

namespace Bradavio.StockManager.Protocol.Commands
{
	/// <summary>
	/// 命令接口
	/// </summary>
	public interface IStockManagerCommand
	{
		/// <summary>
		/// 命令代码
		/// </summary>
		int Code{get;}
		/// <summary>
		/// 命令标识
		/// </summary>
		string Name{get;}
		/// <summary>
		/// 版本号
		/// </summary>
		int Version{get;}
		/// <summary>
		/// 命令描述
		/// </summary>
		string Description{get;}
		
	}
}
