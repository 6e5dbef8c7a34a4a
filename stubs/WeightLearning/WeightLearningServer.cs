/*
 * Stand-in for the weight-learning server of the universal security-scale controller (SelfCheckout.SecurityScale.UniversalController,
 * WeightManagementRestService). It learns item weights from what it is told and checks new ones
 * against them, over HTTP on 127.0.0.1:
 *   PUT v1/weight/commit/{barcode}/{weight}/{quantity}  stores the per-item weight (quantity times);
 *   GET v1/weight/check/{barcode}/{weight}              Success when the weight lies within the
 *       tolerance (permille) of the most often committed weight of that barcode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace WeightLearning
{
    public class WeightLearningServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, Dictionary<int, int>> hitsByBarcode = new Dictionary<string, Dictionary<int, int>>();
        private readonly int tolerancePermille;

        public string Url { get; }

        public WeightLearningServer(int port, int tolerancePermille = 50)
        {
            this.tolerancePermille = tolerancePermille;
            Url = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Serve()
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

                var segments = context.Request.Url.AbsolutePath.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
                object answer = null;
                if (segments.Length == 5 && segments[0] == "v1" && segments[1] == "weight" && segments[2] == "check" && context.Request.HttpMethod == "GET")
                {
                    answer = Check(segments[3], int.Parse(segments[4]));
                }
                else if (segments.Length == 6 && segments[0] == "v1" && segments[1] == "weight" && segments[2] == "commit" && context.Request.HttpMethod == "PUT")
                {
                    answer = Commit(segments[3], int.Parse(segments[4]), int.Parse(segments[5]));
                }

                Console.WriteLine("{0} {1} -> {2}", context.Request.HttpMethod, context.Request.Url.AbsolutePath, answer == null ? "404" : JsonConvert.SerializeObject(answer));
                try
                {
                    Answer(context, answer);
                }
                catch (ObjectDisposedException)
                {
                    // the listener already answered (e.g. 411 for a body-less PUT)
                }
            }
        }

        private static void Answer(HttpListenerContext context, object answer)
        {
            context.Response.StatusCode = answer == null ? 404 : 200;
            context.Response.ContentType = "application/json";
            var body = Encoding.UTF8.GetBytes(answer == null ? "{}" : JsonConvert.SerializeObject(answer));
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        private object Commit(string barcode, int weight, int quantity)
        {
            lock (hitsByBarcode)
            {
                Dictionary<int, int> hits;
                if (!hitsByBarcode.TryGetValue(barcode, out hits))
                {
                    hitsByBarcode[barcode] = hits = new Dictionary<int, int>();
                }

                int count;
                hits.TryGetValue(weight, out count);
                hits[weight] = count + Math.Max(quantity, 1);
            }

            return new { Success = true };
        }

        private object Check(string barcode, int weight)
        {
            lock (hitsByBarcode)
            {
                Dictionary<int, int> hits;
                hitsByBarcode.TryGetValue(barcode, out hits);
                hits = hits ?? new Dictionary<int, int>();
                var topHitsWeight = hits.Count == 0 ? 0 : hits.OrderByDescending(h => h.Value).First().Key;
                var threshold = topHitsWeight * tolerancePermille / 1000;
                var distance = Math.Abs(weight - topHitsWeight);
                var success = hits.Count > 0 && distance <= threshold;
                return new
                {
                    Success = success,
                    LocalWeightVerificationResult = new
                    {
                        Distance = distance,
                        Threshold = threshold,
                        Success = success,
                        Tolerance = tolerancePermille,
                        Weight = weight,
                        TopHitsWeight = topHitsWeight,
                        WeightsToHitsMap = hits.ToDictionary(h => h.Key.ToString(), h => h.Value)
                    }
                };
            }
        }
    }
}
