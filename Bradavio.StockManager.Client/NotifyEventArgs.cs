/*
 * Event data wrapping one arbitrary object. The parameterless constructor leaves it null, and
 * Parameter can set it later.
 */
using System;

namespace Bradavio.StockManager.Client
{
    public class NotifyEventArgs: EventArgs
    {
        private Object Param;

        public Object Parameter
        {
            get { return Param; }
            set { Param = value; }
        }
        public NotifyEventArgs()
        {

        }
        public NotifyEventArgs(Object p)
        {
            Param = p;
        }
    }
}
