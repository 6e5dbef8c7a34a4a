// Stand-in for the site-management ("Ixbetor") server that Core.Ixbetor talks to over REST; the real server is a
// host outside this repository. It serves what a data folder holds and records what clients send:
//   site.json            the site data ({"SiteId": ..., "InstallationGuid": ...})
//   manifests/*.xml      manifests; the root's application attribute names the application, an optional device
//                        attribute the one device it is for
//   files/<fileId>       file content, served in chunks
//   received/            written here: status-N.json for each installation status, message-N.xml for each message
// Run: mono SiteManagement.StandIn.exe <port> <data folder>   (listens on http://127.0.0.1:<port>/ until killed)
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Newtonsoft.Json;

namespace SiteManagement.StandIn
{
    public class SiteManagementServer
    {
        readonly string dataDir;
        readonly HttpListener listener = new HttpListener();
        int received;

        public SiteManagementServer(string dataDir)
        {
            this.dataDir = dataDir;
        }

        public static int Main(string[] args)
        {
            var server = new SiteManagementServer(args[1]);
            server.Start(int.Parse(args[0]));
            Console.WriteLine("site management stand-in on http://127.0.0.1:{0}/", args[0]);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        public void Start(int port)
        {
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    byte[] answer = Answer(context.Request);
                    if (answer == null)
                        context.Response.StatusCode = 404;
                    else
                        context.Response.OutputStream.Write(answer, 0, answer.Length);
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + e.Message);
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }

        byte[] Answer(HttpListenerRequest request)
        {
            string resource = request.Url.AbsolutePath.Trim('/');
            var query = request.QueryString;
            switch (request.HttpMethod + " " + resource)
            {
                case "GET SiteId":
                    return File.ReadAllBytes(Path.Combine(dataDir, "site.json"));
                case "GET Manifests":
                    return ManifestList(query["applicationId"], query["deviceId"]);
                case "GET ManifestsForAllDevices":
                    return ManifestList(query["applicationId"], null);
                case "GET FileChunk":
                    byte[] file = File.ReadAllBytes(Path.Combine(dataDir, "files", Path.GetFileName(query["fileId"])));
                    int offset = (int)Math.Min(long.Parse(query["offset"]), file.Length);
                    return file.Skip(offset).Take(int.Parse(query["length"])).ToArray();
                case "PUT InstallationStatusPost":
                    return Record("status", "json", request);
                case "PUT Message":
                    return Record("message", "xml", request);
                default:
                    return null;
            }
        }

        byte[] ManifestList(string applicationId, string deviceId)
        {
            var manifests = new List<string>();
            foreach (string path in Directory.GetFiles(Path.Combine(dataDir, "manifests"), "*.xml").OrderBy(p => p))
            {
                XElement root = XDocument.Load(path).Root;
                string device = (string)root.Attribute("device");
                if ((string)root.Attribute("application") == applicationId && (device == null || deviceId == null || device == deviceId))
                    manifests.Add(File.ReadAllText(path));
            }
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new { Manifests = manifests }));
        }

        byte[] Record(string kind, string extension, HttpListenerRequest request)
        {
            Stream body = request.InputStream;
            if (request.Headers["Content-Encoding"] == "gzip")
                body = new GZipStream(body, CompressionMode.Decompress);
            var content = new MemoryStream();
            body.CopyTo(content);
            string folder = Directory.CreateDirectory(Path.Combine(dataDir, "received")).FullName;
            string path = Path.Combine(folder, string.Format("{0}-{1}.{2}", kind, Interlocked.Increment(ref received), extension));
            File.WriteAllBytes(path, content.ToArray());
            Console.WriteLine("received {0} ({1} bytes{2})", Path.GetFileName(path), content.Length,
                body is GZipStream ? ", gzip" : "");
            return new byte[0];
        }
    }
}
