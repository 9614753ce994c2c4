// The stand-in servers' program: the message server and, beside it, the upload service.
// Usage: StandInServer.exe [port [uploadPort]] ; both bind to 127.0.0.1.
using System;
using System.IO;
using System.Threading;

namespace Bradavio.StockManager.StandIn
{
    public static class Program
    {
        public const int DefaultPort = 8700;
        public const int DefaultUploadPort = 8701;

        public static MessageServer StartMessageServer(int port)
        {
            MessageServer server = new MessageServer(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "users.txt"));
            server.Start(port);
            return server;
        }

        public static UploadService StartUploadService(int port)
        {
            UploadService service = new UploadService();
            service.Start(port);
            return service;
        }

        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : DefaultPort;
            int uploadPort = args.Length > 1 ? int.Parse(args[1]) : DefaultUploadPort;
            StartMessageServer(port);
            StartUploadService(uploadPort);
            Console.WriteLine("message server on 127.0.0.1:{0}, upload service on http://127.0.0.1:{1}/", port, uploadPort);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
