/*
 * Creates command descriptors by reflection. The numeric overload builds a full class name from
 * the version and code, then passes it to the string overload. That overload loads the type and
 * calls its parameterless constructor.
 */
using System;

namespace Bradavio.StockManager.Protocol.Commands
{
    public class CommandFactory
    {
        /// <summary>
        /// 通过反射获取一个命令实例
        /// </summary>
        /// <param name="className"></param>
        /// <returns></returns>
        public static IStockManagerCommand CreateCommand(string className)
        {
            // Any failure is rethrown as ProtocolException with the name and cause in its message,
            // for example an unknown name that leaves the type null. The original exception is not
            // attached.
            try
            {
                Type t = Type.GetType(className);
                return (IStockManagerCommand)Activator.CreateInstance(t);
            }
            catch (Exception ec)
            {
                throw new ProtocolException("不能通过反射实例化" + className 
                    + "：" + ec.Message);
            }
        }
        public static IStockManagerCommand CreateCommand(int cmdCode, int version)
        {
            // Example: code 106000, version 1 gives
            // Bradavio.StockManager.Protocol.Commands.V1.Cmd106000. The class name must therefore
            // match its Code.
            string classFullName = "Bradavio.StockManager.Protocol.Commands.V" + version
                + ".Cmd" + cmdCode;
            return CreateCommand(classFullName);
        }
    }
}
