/*
 * Base exception of the protocol; its constructor sets Source to CustomException on every
 * instance.
 */
using System;

namespace Bradavio.StockManager.Protocol
{
    //自定义异常
    public class ProtocolException : Exception
    {
        public ProtocolException(string msg) : base(msg) 
        {
            this.Source = "CustomException";
        }
    }
}
