// Stand-in for MTOM_Library, the upload service's client, which no registry serves: only the
// members that the uploaders call. It talks plain HTTP to the upload service at UploaderServer
// (the stand-in in stubs/StandInServer): GET ready, POST upload chunks, GET import.
using System;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Threading;

namespace MTOM_Library
{
    /// <summary>
    /// Sends LocalFilePath to the upload service in chunks, as a BackgroundWorker.
    /// </summary>
    public class FileTransferUpload : BackgroundWorker
    {
        public string LocalFilePath;
        public string LocalFileName = "";
        public string Guid = "";
        public bool AutoSetChunkSize;
        public bool IncludeHashVerification;
        public string UploaderServer;
        private ManualResetEvent running = new ManualResetEvent(true);

        /// <summary>
        /// The upload service's calls.
        /// </summary>
        public UploadWebService WebService
        {
            get { return new UploadWebService(UploaderServer); }
        }

        /// <summary>
        /// Whether the upload service at UploaderServer answers.
        /// </summary>
        public bool ServiceIsReadyOK
        {
            get
            {
                if (string.IsNullOrEmpty(UploaderServer)) return false;
                try
                {
                    return WebService.Ask("ready") == "OK";
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// A cancel was asked for while the transfer waits paused.
        /// </summary>
        public bool WaitCancellationPending
        {
            get { return CancellationPending && !running.WaitOne(0); }
        }

        public void Pause()
        {
            running.Reset();
        }

        public void Resume()
        {
            running.Set();
        }

        /// <summary>
        /// Runs the work on the calling thread, then reports its outcome.
        /// </summary>
        public void RunWorkerSync(DoWorkEventArgs e)
        {
            Exception error = null;
            try
            {
                OnDoWork(e);
            }
            catch (Exception ex)
            {
                error = ex;
            }
            OnRunWorkerCompleted(new RunWorkerCompletedEventArgs(e.Result, error, e.Cancel));
        }

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            byte[] data = File.ReadAllBytes(LocalFilePath);
            int chunkSize = AutoSetChunkSize ? Math.Max(16384, data.Length / 20) : 16384;
            UploadWebService service = WebService;
            for (int offset = 0; offset == 0 || offset < data.Length; offset += chunkSize)
            {
                running.WaitOne();
                if (CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                byte[] chunk = new byte[Math.Min(chunkSize, data.Length - offset)];
                Array.Copy(data, offset, chunk, 0, chunk.Length);
                service.Send(GetRemoteFileName(), offset, chunk);
                OnProgressChanged(new ProgressChangedEventArgs((int)((offset + chunk.Length) * 100L / Math.Max(1, data.Length)), "正在上传文件"));
            }
            OnDoUploadFileCompleted(e);
        }

        protected virtual void OnDoUploadFileCompleted(DoWorkEventArgs e)
        {
        }

        protected virtual string GetRemoteFileName()
        {
            return LocalFileName;
        }
    }

    /// <summary>
    /// The upload service's calls, over HTTP.
    /// </summary>
    public class UploadWebService
    {
        private string server;

        public UploadWebService(string server)
        {
            this.server = server.TrimEnd('/');
        }

        internal string Ask(string query)
        {
            using (WebClient web = new WebClient())
                return web.DownloadString(server + "/" + query);
        }

        internal void Send(string name, int offset, byte[] chunk)
        {
            using (WebClient web = new WebClient())
                web.UploadData(server + "/upload?name=" + Uri.EscapeDataString(name) + "&offset=" + offset, chunk);
        }

        /// <summary>
        /// Imports the named upload as stock; returns the rows taken in.
        /// </summary>
        public long ImportIC(string name, int stockType, string rndStr)
        {
            return long.Parse(Ask("import?kind=ic&name=" + Uri.EscapeDataString(name) + "&stockType=" + stockType + "&rndStr=" + Uri.EscapeDataString(rndStr)));
        }

        /// <summary>
        /// Imports the named upload as sales orders; returns the rows taken in.
        /// </summary>
        public long ImportSalesOrder(string name, string rndStr, bool compressed)
        {
            return long.Parse(Ask("import?kind=salesorder&name=" + Uri.EscapeDataString(name) + "&rndStr=" + Uri.EscapeDataString(rndStr) + "&compressed=" + compressed));
        }
    }

    public static class ZipLib
    {
        /// <summary>
        /// Packs one file into a new ZIP file.
        /// </summary>
        public static void CompressFile(string source, string zip)
        {
            File.Delete(zip);
            using (ZipArchive archive = new ZipArchive(File.Create(zip), ZipArchiveMode.Create))
            using (Stream entry = archive.CreateEntry(Path.GetFileName(source)).Open())
            using (Stream input = File.OpenRead(source))
                input.CopyTo(entry);
        }
    }
}
