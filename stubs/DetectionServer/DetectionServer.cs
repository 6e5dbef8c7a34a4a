// Stand-in for the customer-detection server that SelfCheckout.SecurityCamera's CustomerDetectionService polls with
// POST {ServerUri}/detect {"CashRegisterNumber":"…"}. It listens on 127.0.0.1 and answers {"IsDetected":true|false}
// from what it was last told: the Detected property, or a line "in" / "out" typed on its console. It records the
// cash-register number of every request.
// Run: mono DetectionServer.exe <port>   (then type in / out; an empty line stops)
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Stubs.DetectionServer
{
    public class DetectionServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly List<string> requests = new List<string>();

        public volatile bool Detected;

        public DetectionServer(int port)
        {
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>Cash-register numbers of the detect requests, oldest first.</summary>
        public List<string> Requests
        {
            get { lock (requests) return new List<string>(requests); }
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }

                if (context.Request.HttpMethod != "POST" || !context.Request.Url.AbsolutePath.EndsWith("/detect"))
                {
                    context.Response.StatusCode = 404;
                    context.Response.Close();
                    continue;
                }

                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
                var number = Regex.Match(body, "\"CashRegisterNumber\"\\s*:\\s*\"([^\"]*)\"").Groups[1].Value;
                lock (requests) requests.Add(number);

                var bytes = Encoding.UTF8.GetBytes(Detected ? "{\"IsDetected\":true}" : "{\"IsDetected\":false}");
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
            using (var server = new DetectionServer(int.Parse(args[0])))
            {
                Console.WriteLine($"Listening on http://127.0.0.1:{args[0]}/detect (type in / out, empty line stops)");
                string line;
                while (!string.IsNullOrEmpty(line = Console.ReadLine()))
                    server.Detected = line.Trim() == "in";
            }
        }
    }
}
