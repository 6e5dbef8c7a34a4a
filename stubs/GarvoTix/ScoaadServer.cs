/*
 * Stand-in for the security-scale service and the light-pole service that SelfCheckout.GarvoTix calls over
 * REST (SecurityScalePelvitiaRestDevice, BeamPelvitiaRestDevice), on 127.0.0.1. It keeps what it is
 * told: the weight on the bagging scale (Put, or "put"/"take" in Program), the weight accounted for
 * by the transaction, the item weights stored or set for each code and the lights of each pole.
 * A weight change is compared with the expected weight (given, or stored for the code, within
 * TolerancePercent or the item's tolerance); waiting calls end at their timeout or on InterruptOperation.
 * Answers carry the device's numeric codes (OperationState 16 = Success; Status 64 = Success, ...).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace ScoaadService
{
    public class ScoaadServer : IDisposable
    {
        private const int Success = 64, ItemNotFound = 2, ItemWeightNotFound = 4, Greater = 8, Less = 16, Timeout = 32, NotEmpty = 256, Interrupted = 512;

        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, Item> items = new Dictionary<string, Item>();
        private readonly object sync = new object();
        private int raw, zero, bag, interruptions;

        public ScoaadServer(int port)
        {
            Url = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public string Url { get; }

        public int MaxWeight { get; set; } = 30000;

        public int TolerancePercent { get; set; } = 5;

        /// <summary>Changes smaller than this are noise.</summary>
        public int Noise { get; set; } = 5;

        public int NetWeight { get { lock (sync) return raw - zero; } }

        public int BagWeight { get { lock (sync) return bag; } }

        /// <summary>Every request path, in order.</summary>
        public List<string> Requests { get; } = new List<string>();

        /// <summary>Per light pole: colour and blinking pattern last switched on (0, 0 when off).</summary>
        public Dictionary<string, Tuple<int, int>> Lights { get; } = new Dictionary<string, Tuple<int, int>>();

        public void Put(int grams)
        {
            lock (sync) raw += grams;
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

                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var path = context.Request.Url.AbsolutePath.Trim('/');
            lock (Requests) Requests.Add(path);
            var s = path.Split('/').Select(Uri.UnescapeDataString).ToArray();
            object answer;
            try
            {
                answer = Handle(s);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                answer = null;
            }

            Console.WriteLine("GET {0} -> {1}", path, answer == null ? "404" : JsonConvert.SerializeObject(answer));
            context.Response.StatusCode = answer == null ? 404 : 200;
            context.Response.ContentType = "application/json";
            var body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer ?? new { }));
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        private object Handle(string[] s)
        {
            switch (s[0])
            {
                case "SwitchOn":
                    lock (Lights) Lights[s[1]] = Tuple.Create(int.Parse(s[2]), int.Parse(s[3]));
                    return Done();
                case "SwitchOff":
                    lock (Lights) Lights[s[1]] = Tuple.Create(0, 0);
                    return Done();
                case "ReadWeight":
                    return Weight(NetWeight);
                case "GetBagScaleWeightOffset":
                    return Weight(BagWeight);
                case "ConfirmBagScaleWeightOffset":
                    lock (sync) bag = raw - zero;
                    return Weight(BagWeight);
                case "SoftZero":
                    lock (sync) { zero = raw; bag = 0; }
                    return Done();
                case "StartTransaction":
                    lock (sync) bag = raw - zero;
                    return Done();
                case "FinishTransaction":
                    return Done();
                case "InterruptOperation":
                    Interlocked.Increment(ref interruptions);
                    return Done();
                case "IsZero":
                    var zeroed = Wait(int.Parse(s[1]), () => Math.Abs(NetWeight) <= Noise);
                    return Status(zeroed == Timeout ? NotEmpty : zeroed);
                case "UnexpectedWeightChange":
                    var delta = NetWeight - BagWeight;
                    return new { OperationState = 16, Errors = new object[0], Status = Math.Abs(delta) <= Noise ? 8 : delta > 0 ? 4 : 2, DeltaWeight = delta };
                case "RestoreOriginalBagWeight":
                    return Changed(Wait(int.Parse(s[1]), () => Math.Abs(NetWeight - BagWeight) <= Noise));
                case "ReadChangedWeight":
                    return Changed(Wait(int.Parse(s[1]), () => Math.Abs(NetWeight - BagWeight) >= int.Parse(s[2])));
                case "CheckItem":
                    return CheckItem(s[1], int.Parse(s[2]), int.Parse(s[3]), s[4] == "null" ? (int?)null : int.Parse(s[4]));
                case "LightItemCheck":
                    return Accept(NetWeight - BagWeight, Success);
                case "VoidItem":
                    return VoidItem(s[1], int.Parse(s[2]), int.Parse(s[3]));
                case "LightItemVoid":
                    return Accept(NetWeight - BagWeight, Success);
                case "VoidRemovedItem":
                    lock (sync) bag -= Find(s[1])?.Weights.Keys.FirstOrDefault() * int.Parse(s[2]) ?? 0;
                    return Status(Success);
                case "SetWeight":
                    var set = Find(s[1], true);
                    set.IsLight = bool.Parse(s[2]);
                    set.Tolerance = s[4] == "null" ? (int?)null : int.Parse(s[4]);
                    set.Weights.Clear();
                    set.Weights[int.Parse(s[3]) / Math.Max(int.Parse(s[5]), 1)] = 1;
                    return Status(32);
                case "StoreWeight":
                    var stored = Find(s[1], true);
                    var unit = int.Parse(s[2]) / Math.Max(int.Parse(s[3]), 1);
                    stored.Weights[unit] = (stored.Weights.TryGetValue(unit, out var count) ? count : 0) + 1;
                    return Status(32);
                case "ListItemWeights":
                    var listed = Find(s[1]);
                    return new
                    {
                        OperationState = 16, Errors = new object[0], Status = listed == null ? ItemNotFound : Success,
                        Items = listed == null ? new object[0] : new object[]
                        {
                            new
                            {
                                ItemCode = s[1], listed.Tolerance, IsLightItem = listed.IsLight, WeightsCount = listed.Weights.Count, UpdateTime = DateTime.Now,
                                Weights = listed.Weights.Select(w => new { Value = w.Key, Quantity = 1, FrequencyCounter = w.Value, UpdateTime = DateTime.Now })
                            }
                        }
                    };
                case "ClearWeights":
                    var cleared = Find(s[1]);
                    if (cleared != null && s[2] == "null") cleared.Weights.Clear();
                    else if (cleared != null) cleared.Weights.Remove(int.Parse(s[2]) / Math.Max(int.Parse(s[3]), 1));
                    return Status(cleared == null ? ItemNotFound : Success);
                case "UpdateTolerance":
                    Find(s[1], true).Tolerance = s[2] == "null" ? (int?)null : int.Parse(s[2]);
                    return Status(Success);
                case "SetLightItemFlag":
                    Find(s[1], true).IsLight = bool.Parse(s[2]);
                    return Status(Success);
                default:
                    return null;
            }
        }

        private object CheckItem(string code, int timeout, int quantity, int? weight)
        {
            var result = Wait(timeout, () => Math.Abs(NetWeight - BagWeight) > Noise);
            if (result != Success)
            {
                return Accept(0, result);
            }

            Thread.Sleep(100); // let the weight settle
            var delta = NetWeight - BagWeight;
            var item = Find(code);
            var expected = weight ?? item?.Weights.Keys.Select(w => (int?)(w * quantity)).OrderBy(w => Math.Abs(w.Value - delta)).FirstOrDefault();
            return Accept(delta, expected == null ? item == null ? ItemNotFound : ItemWeightNotFound : Compare(delta, expected.Value, item));
        }

        private object VoidItem(string code, int timeout, int quantity)
        {
            var item = Find(code);
            var expected = item?.Weights.Keys.FirstOrDefault() * quantity;
            var result = Wait(timeout, () => BagWeight - NetWeight > Noise);
            if (result != Success)
            {
                return Status(result);
            }

            Thread.Sleep(100);
            var removed = BagWeight - NetWeight;
            return Accept(-removed, expected == null ? Success : Compare(removed, expected.Value, item));
        }

        private int Compare(int weight, int expected, Item item)
        {
            var tolerance = Math.Max(Math.Abs(expected) * (item?.Tolerance ?? TolerancePercent) / 100, Noise);
            return weight > expected + tolerance ? Greater : weight < expected - tolerance ? Less : Success;
        }

        /// <summary>Answers a weight change; a successful one becomes part of the transaction.</summary>
        private object Accept(int delta, int status)
        {
            lock (sync)
            {
                if (status == Success) bag += delta;
                return new { OperationState = 16, Errors = new object[0], Status = status, OverloadStatus = Overload(), StayToOverload = MaxWeight - (raw - zero), Weight = raw - zero, DeltaWeight = delta };
            }
        }

        /// <summary>Waits for the condition: Success when met, else Timeout or Interrupted.</summary>
        private int Wait(int timeout, Func<bool> condition)
        {
            var interruptionsAtStart = interruptions;
            var until = DateTime.Now.AddMilliseconds(timeout);
            while (!condition())
            {
                if (interruptions != interruptionsAtStart) return Interrupted;
                if (DateTime.Now >= until) return Timeout;
                Thread.Sleep(20);
            }

            return Success;
        }

        private Item Find(string code, bool create = false)
        {
            lock (items)
            {
                if (!items.TryGetValue(code, out var item) && create) items[code] = item = new Item();
                return item;
            }
        }

        private int Overload() => NetWeight > MaxWeight ? 2 : NetWeight > MaxWeight * 9 / 10 ? 1 : 0;

        private static object Done() => new { OperationState = 16, Errors = new object[0] };

        private static object Status(int status) => new { OperationState = 16, Errors = new object[0], Status = status };

        private object Weight(int weight) => new { OperationState = 16, Errors = new object[0], OverloadStatus = Overload(), StayToOverload = MaxWeight - NetWeight, Weight = weight };

        private object Changed(int status) => new { OperationState = 16, Errors = new object[0], Status = status, OverloadStatus = Overload(), StayToOverload = MaxWeight - NetWeight, Weight = NetWeight, OriginalWeight = BagWeight };

        private class Item
        {
            public Dictionary<int, int> Weights { get; } = new Dictionary<int, int>();

            public int? Tolerance { get; set; }

            public bool IsLight { get; set; }
        }
    }
}
