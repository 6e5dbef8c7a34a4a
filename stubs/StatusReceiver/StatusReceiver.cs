// Stand-in for the remote-management host that receives the SCO status snapshots (SelfCheckout.RemoteManagement's ScoStatusPublisher
// POSTs them to http://{StatusUploadHost}:{StatusUploadPort}/{UriPath}status). It listens on 127.0.0.1, keeps
// every body it gets (path and JSON), writes each one to <dir>/status-N.json when a folder is given, and
// answers GET with the last one it stored.
// Run: mono StatusReceiver.exe <port> [dir]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace Stubs.StatusReceiver
{
    public class StatusReceiver : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly List<KeyValuePair<string, string>> received = new List<KeyValuePair<string, string>>();
        private readonly string directory;

        public StatusReceiver(int port, string directory = null)
        {
            this.directory = directory;
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>(path, body) of every POST or PUT, oldest first.</summary>
        public List<KeyValuePair<string, string>> Received
        {
            get { lock (received) return new List<KeyValuePair<string, string>>(received); }
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }

                string answer = string.Empty;
                if (context.Request.HttpMethod == "GET")
                {
                    lock (received) answer = received.Count > 0 ? received[received.Count - 1].Value : string.Empty;
                }
                else
                {
                    string body;
                    using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
                    int count;
                    lock (received)
                    {
                        received.Add(new KeyValuePair<string, string>(context.Request.Url.AbsolutePath, body));
                        count = received.Count;
                    }
                    if (directory != null)
                        File.WriteAllText(Path.Combine(directory, $"status-{count}.json"), body);
                    Console.WriteLine($"{context.Request.HttpMethod} {context.Request.Url.AbsolutePath} {body}");
                }

                var bytes = Encoding.UTF8.GetBytes(answer);
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }

        public static void Main(string[] args)
        {
            using (new StatusReceiver(int.Parse(args[0]), args.Length > 1 ? args[1] : null))
            {
                Console.WriteLine($"Listening on http://127.0.0.1:{args[0]}/ (Enter stops)");
                Console.ReadLine();
            }
        }
    }
}
