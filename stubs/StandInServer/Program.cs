// The stand-in servers' program: the message server and, beside it, the upload service.
// Usage: StandInServer.exe [port] ; both bind to 127.0.0.1.
using System;
using System.IO;
using System.Threading;

namespace Bradavio.StockManager.StandIn
{
    public static class Program
    {
        public const int DefaultPort = 8700;

        public static MessageServer StartMessageServer(int port)
        {
            MessageServer server = new MessageServer(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "users.txt"));
            server.Start(port);
            return server;
        }

        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : DefaultPort;
            StartMessageServer(port);
            Console.WriteLine("message server on 127.0.0.1:{0}", port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
