// Stand-in for the upload service (UploaderServer) that MTOM_Library talks to: it stores each
// uploaded file under its name and, on an import, opens it (unpacking a ZIP), reads the CSV that
// FileUploader.MakePackage writes (GB2312, header line first), prints each row it takes and
// answers their count.
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Threading;

namespace Bradavio.StockManager.StandIn
{
    public class UploadService
    {
        readonly HttpListener listener = new HttpListener();
        readonly string folder = Path.Combine(Path.GetTempPath(), "StandInUploads");

        public void Start(int port)
        {
            Directory.CreateDirectory(folder);
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext context = listener.GetContext();
                        ThreadPool.QueueUserWorkItem(_ => Serve(context));
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
        }

        string PathOf(string name)
        {
            return Path.Combine(folder, Path.GetFileName(name));
        }

        void Serve(HttpListenerContext context)
        {
            string answer = "";
            try
            {
                HttpListenerRequest request = context.Request;
                string name = request.QueryString["name"];
                switch (request.Url.AbsolutePath)
                {
                    case "/ready":
                        answer = "OK";
                        break;
                    case "/upload":
                        using (FileStream file = new FileStream(PathOf(name), request.QueryString["offset"] == "0" ? FileMode.Create : FileMode.Append))
                            request.InputStream.CopyTo(file);
                        break;
                    case "/import":
                        answer = Import(name, request.QueryString["kind"]).ToString();
                        break;
                    default:
                        context.Response.StatusCode = 404;
                        break;
                }
            }
            catch (Exception ex)
            {
                context.Response.StatusCode = 500;
                answer = ex.Message;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(answer);
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        int Import(string name, string kind)
        {
            byte[] data = File.ReadAllBytes(PathOf(name));
            Stream stream = new MemoryStream(data);
            if (data.Length > 1 && data[0] == 'P' && data[1] == 'K')
            {
                ZipArchive zip = new ZipArchive(stream);
                stream = zip.Entries[0].Open();
            }
            int count = 0;
            using (StreamReader reader = new StreamReader(stream, Encoding.GetEncoding("GB2312")))
            {
                reader.ReadLine();
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Trim() == "") continue;
                    Console.WriteLine("{0} {1}: {2}", name, kind, line);
                    count++;
                }
            }
            return count;
        }
    }
}
