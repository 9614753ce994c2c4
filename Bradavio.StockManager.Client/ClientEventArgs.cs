/*
 * Event data carrying a message, the client command it concerns and an optional exception.
 * Handlers can change Message and Err, but Command can only be set through the constructor.
 */
using System;
using Bradavio.StockManager.Client.Commands;

namespace Bradavio.StockManager.Client
{
    public class ClientEventArgs: EventArgs
    {
        private string _msg;
        private ClientCommand _cmd;
        private Exception _err;

        public string Message
        {
            get { return this._msg; }
            set { this._msg = value; }
        }
        public ClientCommand Command
        {
            get { return this._cmd; }
        }
        public Exception Err
        {
            get { return this._err; }
            set { this._err = value; }
        }
        /// <summary>
        /// None of the arguments is checked, so any of them may be null.
        /// </summary>
        public ClientEventArgs(string msg, ClientCommand cmd,
            Exception err)
        {
            _msg = msg;
            _cmd = cmd;
            _err = err;

        }
    }
}
