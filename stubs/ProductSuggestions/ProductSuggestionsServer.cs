// Stand-in for the product-suggestion (recognition) server that the engine's ProductTreeSuggestionRestService
// calls with POST {ProductTree/Suggestions/ServerUri}/recognize {"CashRegisterNumber":"…","NumberOfPredictions":n}.
// It listens on 127.0.0.1 and "sees" what was put on each cash register's scale: it answers
// {"Id":"…","Predictions":[{"Plu":"…","Probability":p}],"Warnings":{"HandDetected":…}} with the PLUs put there,
// the latest first, at most n of them, the probabilities falling with age and summing to 1.
// Run: mono ProductSuggestionsServer.exe <port>   (then type: put <register> <plu> / take <register> / hand / nohand;
// an empty line stops)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Stubs.ProductSuggestions
{
    public class ProductSuggestionsServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, List<string>> onScale = new Dictionary<string, List<string>>();
        private int requestCount;

        /// <summary>A hand is over the scale: answers carry the HandDetected warning.</summary>
        public volatile bool HandDetected;

        public ProductSuggestionsServer(int port)
        {
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>Puts an article on the register's scale.</summary>
        public void Put(string cashRegisterNumber, string plu)
        {
            lock (onScale)
            {
                if (!onScale.ContainsKey(cashRegisterNumber)) onScale[cashRegisterNumber] = new List<string>();
                onScale[cashRegisterNumber].Insert(0, plu);
            }
        }

        /// <summary>Empties the register's scale.</summary>
        public void Take(string cashRegisterNumber)
        {
            lock (onScale) onScale.Remove(cashRegisterNumber);
        }

        private string Recognize(string cashRegisterNumber, int numberOfPredictions)
        {
            List<string> seen;
            lock (onScale) seen = onScale.TryGetValue(cashRegisterNumber, out var plus) ? plus.Take(numberOfPredictions).ToList() : new List<string>();
            double total = seen.Select((plu, i) => 1.0 / (i + 1)).Sum();
            var predictions = seen.Select((plu, i) => $"{{\"Plu\":\"{plu}\",\"Probability\":{(1.0 / (i + 1) / total).ToString(System.Globalization.CultureInfo.InvariantCulture)}}}");
            return $"{{\"Id\":\"{cashRegisterNumber}-{Interlocked.Increment(ref requestCount)}\",\"Predictions\":[{string.Join(",", predictions)}]," +
                   $"\"Warnings\":{{\"HandDetected\":{(HandDetected ? "true" : "false")}}}}}";
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }

                if (context.Request.HttpMethod != "POST" || !context.Request.Url.AbsolutePath.EndsWith("/recognize"))
                {
                    context.Response.StatusCode = 404;
                    context.Response.Close();
                    continue;
                }

                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
                var number = Regex.Match(body, "\"CashRegisterNumber\"\\s*:\\s*\"([^\"]*)\"").Groups[1].Value;
                int.TryParse(Regex.Match(body, "\"NumberOfPredictions\"\\s*:\\s*(\\d+)").Groups[1].Value, out int count);

                var bytes = Encoding.UTF8.GetBytes(Recognize(number, count));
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
            using (var server = new ProductSuggestionsServer(int.Parse(args[0])))
            {
                Console.WriteLine($"Listening on http://127.0.0.1:{args[0]}/recognize (put <register> <plu> / take <register> / hand / nohand; empty line stops)");
                string line;
                while (!string.IsNullOrEmpty(line = Console.ReadLine()))
                {
                    var words = line.Trim().Split(' ');
                    if (words[0] == "put" && words.Length == 3) server.Put(words[1], words[2]);
                    else if (words[0] == "take" && words.Length == 2) server.Take(words[1]);
                    else server.HandDetected = words[0] == "hand";
                }
            }
        }
    }
}
