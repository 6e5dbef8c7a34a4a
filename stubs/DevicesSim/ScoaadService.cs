/*
 * Stand-in for the SCOaaD REST service that SelfCheckout.Devices's legacy light pole (BeamPelvitiaRestDevice) and security scale
 * (SecurityScalePelvitiaRestDevice) call: listens on http://127.0.0.1:PORT/, records each request path and
 * answers every operation with success, the weight the scale holds, and no errors.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;

namespace Stubs.DevicesSim
{
    public class ScoaadService : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly List<string> requests = new List<string>();

        public ScoaadService(int port)
        {
            Url = $"http://127.0.0.1:{port}/";
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public string Url { get; }

        public int WeightGrams { get; set; }

        public string[] Requests
        {
            get { lock (requests) return requests.ToArray(); }
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    HttpListenerContext context = listener.GetContext();
                    lock (requests) requests.Add(context.Request.Url.AbsolutePath);
                    byte[] body = Encoding.UTF8.GetBytes($"{{\"OperationState\":16,\"Status\":64,\"Weight\":{WeightGrams},\"Errors\":[]}}");
                    context.Response.ContentType = "application/json";
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }
            catch (Exception)
            {
                // The listener was closed.
            }
        }
    }
}
