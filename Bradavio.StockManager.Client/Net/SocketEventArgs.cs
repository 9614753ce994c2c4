/*
 * Event data for socket events holding a message, a text and a byte array, all fixed at
 * construction. The setters are empty, so assignments have no effect, though the returned array
 * can still be modified.
 */
using System;

namespace Bradavio.StockManager.Client.Net
{
    public class SocketEventArgs: EventArgs
    {
        string _msg;
        string _text;
        byte[] _data;

        public SocketEventArgs(string msg,string text,byte[] data)
        {
            _msg = msg;
            _text = text;
            _data = data;
        }
        public string Message
        {
            get { return _msg; }
            set { }
        }
        public string Text
        {
            get{ return _text; }
            set { }
        }
        public byte[] Data
        {
            get { return this._data; }
            set { }
        }
    }
}
