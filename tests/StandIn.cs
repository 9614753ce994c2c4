/*
 * Every test shares one message server and one upload service on the default ports, started on
 * first use. NewClient builds clients that point at that message server.
 */
using System;
using System.Collections.Concurrent;
using Bradavio.StockManager.Client;
using Bradavio.StockManager.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Bradavio.StockManager.Tests
{
    /// <summary>
    /// Starts the stand-in servers once for the test run, and signs clients in to them.
    /// </summary>
    public static class StandIn
    {
        /// <summary>
        /// Each Lazy runs its start delegate at most once, however many tests call Start, and the
        /// default Lazy mode is thread-safe.
        /// </summary>
        static readonly Lazy<MessageServer> server = new Lazy<MessageServer>(() => Program.StartMessageServer(Program.DefaultPort));
        static readonly Lazy<UploadService> uploads = new Lazy<UploadService>(() => Program.StartUploadService(Program.DefaultUploadPort));
        public static readonly string UploaderServer = "http://127.0.0.1:" + Program.DefaultUploadPort;

        public static void Start()
        {
            // Reading Value forces each server to start; the results themselves are discarded.
            var unused = server.Value;
            var unusedToo = uploads.Value;
        }

        public static StockManagerClient NewClient()
        {
            Start();
            StockManagerClient client = new StockManagerClient();
            client.Host = "127.0.0.1";
            client.Port = Program.DefaultPort;
            // SerialNumber and ComputerIdentity both take the serial that Util reads from the
            // local disk.
            client.SerialNumber = client.ComputerIdentity = Util.GetLogicalDiskSN();
            return client;
        }

        public static T Wait<T>(BlockingCollection<T> events)
        {
            T item;
            // TryTake waits up to 10 seconds, then the assertion fails with "timed out" instead of
            // the test hanging.
            Assert.True(events.TryTake(out item, 10000), "timed out");
            return item;
        }
    }
}
