/*
 * STAND-IN for the cash register program (a host outside this repo) that the self-checkout engine calls
 * through SelfCheckout.CashRegister.Integration's ScoRestService at http://{CashRegisterConnection/Address}:{Port}/Sco/v1/<verb>.
 * It keeps one cash register in memory: the logged-in user (Users.txt: login, password, ID card, rights),
 * the open receipt with positions priced from Items.txt (quantities in thousandths, money in cents),
 * tenders with change, loyalty card, boarding pass and document positions, the receipt kind (invoice,
 * receipt with NIP), the cash drawer and the paper-ending flag. Every answer is worked out from what
 * came before; verbs this stand-in does not model (NFC, gift cards, payment orders) answer NotExecuted.
 * It also stands in for the price checker server (PriceChecker/ServerUri = http://{address}:{port}/PriceChecker/):
 * GET PriceChecker/{ean} answers the item's name, unit and price from the same item list ([] if unknown).
 *   mono CashRegisterHost.exe [Config.xml] [version]   serves on Config's CashRegisterConnection Address:Port
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.CashRegister.Responses;

namespace CashRegisterHost
{
    public class CashRegisterHost : IDisposable
    {
        private class Item
        {
            public string Code, Name, ProductType;
            public long Price;
            public int MinimumAge, Id;
            public bool Weighed, VisualVerify, IsDocument;
        }

        private class Position
        {
            public string Plu, Type = "Fiscal";
            public Item Item;
            public long Quantity = 1000, UnitPrice;
            public long Value => UnitPrice * Quantity / 1000;
        }

        private class Receipt
        {
            public int Id, TransactionNumber;
            public DateTime Start = DateTime.Now;
            public readonly List<Position> Positions = new List<Position>();
            public readonly List<Tuple<long, string>> Payments = new List<Tuple<long, string>>();
            public string Nip, Kind = "IsStandardReceipt";
            public bool EnteringPayment;
            public long Total => Positions.Sum(p => p.Value);
            public long Paid => Payments.Sum(p => p.Item1);
        }

        private readonly object sync = new object();
        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, Item> items = new Dictionary<string, Item>();
        private readonly List<string[]> users = new List<string[]>();
        private Receipt receipt;
        private int transactionNumber;

        public string Version { get; set; } = "3.1.0.0";
        public bool PaperEnding { get; set; }
        public string LoggedUser { get; private set; }
        public bool ShutdownRequested { get; private set; }
        public long DrawerCash { get; private set; }
        public List<string> SpecialOperations { get; } = new List<string>();
        public List<string> Verbs { get; } = new List<string>();
        public List<Tuple<string, JObject>> ClosedReceipts { get; } = new List<Tuple<string, JObject>>();

        public CashRegisterHost(string address, int port, string dataDirectory = null)
        {
            dataDirectory = dataDirectory ?? AppDomain.CurrentDomain.BaseDirectory;
            foreach (var f in Lines(Path.Combine(dataDirectory, "Items.txt")))
            {
                items[f[0]] = new Item
                {
                    Id = items.Count + 1, Code = f[0], Name = f[1], Price = long.Parse(f[2]), ProductType = f[3], MinimumAge = int.Parse(f[4]),
                    Weighed = bool.Parse(f[5]), VisualVerify = bool.Parse(f[6]), IsDocument = bool.Parse(f[7])
                };
            }
            users.AddRange(Lines(Path.Combine(dataDirectory, "Users.txt")));
            listener.Prefixes.Add($"http://{address}:{port}/Sco/v1/");
            listener.Prefixes.Add($"http://{address}:{port}/PriceChecker/");
        }

        private static IEnumerable<string[]> Lines(string path) =>
            File.ReadAllLines(path).Where(l => l.Trim().Length > 0 && !l.StartsWith("#")).Select(l => l.Split(';'));

        public static void Main(string[] args)
        {
            var connection = XDocument.Load(args.Length > 0 ? args[0] : "Config.xml").Root.Element("CashRegisterConnection");
            using (var host = new CashRegisterHost(connection.Element("Address").Value, int.Parse(connection.Element("Port").Value)))
            {
                if (args.Length > 1) host.Version = args[1];
                host.Start();
                Console.WriteLine("Cash register stand-in on {0}:{1}, version {2}", connection.Element("Address").Value, connection.Element("Port").Value, host.Version);
                Thread.Sleep(Timeout.Infinite);
            }
        }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); } catch (Exception) { return; }
                    ThreadPool.QueueUserWorkItem(_ => Serve(context));
                }
            }) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            if (listener.IsListening) listener.Stop();
            listener.Close();
        }

        private void Serve(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            string verb = path.StartsWith("/PriceChecker/") ? path.Substring(1) : path.Substring(path.IndexOf("/Sco/v1/", StringComparison.Ordinal) + 8);
            string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            JObject request = body.Trim().StartsWith("{") ? JObject.Parse(body) : new JObject();
            foreach (string key in context.Request.QueryString.AllKeys) request[key] = context.Request.QueryString[key];
            int status = 200;
            JToken answer;
            try
            {
                lock (sync) answer = Answer(verb, request);
                if (answer == null) { status = 404; answer = "unknown verb " + verb; }
            }
            catch (Exception e)
            {
                status = 500;
                answer = new JObject { ["Message"] = e.Message, ["ExceptionType"] = e.GetType().FullName, ["StackTrace"] = e.StackTrace };
            }
            byte[] bytes = Encoding.UTF8.GetBytes(answer.ToString(Newtonsoft.Json.Formatting.None));
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private JToken Answer(string verb, JObject r)
        {
            Verbs.Add(verb);
            if (verb.StartsWith("PriceChecker/"))
            {
                Item priced;
                return items.TryGetValue(verb.Substring(13), out priced)
                    ? new JArray(new JObject { ["ProductName"] = priced.Name, ["SaleMeasureUnitName"] = priced.Weighed ? "kg" : "pcs", ["RegularPrice"] = priced.Price / 100m })
                    : new JArray();
            }

            switch (verb)
            {
                case "getInfo":
                    return Ok(new JObject
                    {
                        ["CashRegisterNumber"] = "1", ["ShopNumber"] = "1", ["CashRegisterVersion"] = Version,
                        ["CashRegisterServerHost"] = "127.0.0.1", ["IsUserLogged"] = LoggedUser != null,
                        ["IsReceiptStarted"] = receipt != null, ["CurrentReceipt"] = ReceiptJson(), ["IsPaperEnding"] = PaperEnding
                    });
                case "isCurrentReceiptStarted":
                    return receipt != null;
                case "login":
                    if (LoggedUser != null) return Fail("InappropriateStateError", "user already logged in");
                    LoggedUser = (string)r["Username"] ?? "sco";
                    return Ok(new JObject());
                case "logout":
                    if (LoggedUser == null) return Fail("UserAlreadyLoggedOff", "no user logged in");
                    if (receipt != null) return Fail("TransactionInProgress", "receipt open");
                    LoggedUser = null;
                    return Ok(new JObject());
                case "verifyUser":
                    var user = users.FirstOrDefault(u => (u[0] == (string)r["Username"] && u[1] == (string)r["Password"])
                                                         || (!string.IsNullOrEmpty((string)r["IdentificationInfo"]) && u[2] == (string)r["IdentificationInfo"]));
                    return user == null ? Fail("CashierNotFound", "wrong credentials") : Ok(new JObject { ["Username"] = user[0] });
                case "verifyAccessRights":
                    var rights = users.Where(u => u[0] == (string)r["Username"]).Select(u => u[3].Split(',')).FirstOrDefault() ?? new string[0];
                    return Ok(new JObject { ["IsGranted"] = rights.Contains("*") || rights.Contains((string)r["AccessRightId"]) });
                case "openTransaction":
                    if (receipt != null) return Fail("ReceiptAlreadyStarted", "receipt open", new JObject { ["Status"] = (int)TransactionCreationStatus.ReceiptAlreadyOpen, ["CurrentReceipt"] = ReceiptJson() });
                    if (!Open()) return Fail("CashierNotLoggedIn", "no user logged in", new JObject { ["Status"] = (int)TransactionCreationStatus.Error });
                    return Ok(new JObject { ["Status"] = (int)TransactionCreationStatus.Success, ["CurrentReceipt"] = ReceiptJson() });
                case "getItemDetails":
                    Item item;
                    if (!items.TryGetValue((string)r["ItemCode"] ?? "", out item)) return Fail("ItemNotFound", "unknown code " + r["ItemCode"]);
                    return Ok(new JObject
                    {
                        ["ArticleDto"] = ArticleJson(item), ["PositionType"] = (int)ReceiptPositionType.Fiscal, ["Plu"] = item.Code, ["ReferencePricePerUnit"] = item.Price,
                        ["IsPayment"] = false, ["ItemPrice"] = item.Price, ["WeighingRequired"] = item.Weighed, ["SecurityWeight"] = 0, ["Quantity"] = 1000
                    });
                case "addItem":
                case "addDocument":
                    string code = (string)(r["ItemCode"] ?? r["DocumentPlu"]);
                    if (code == null && r["Base64EncodedDocument"] != null)
                        code = items.Values.First(i => i.IsDocument).Code;
                    if (code == null || !items.TryGetValue(code, out item) || item.IsDocument != (verb == "addDocument"))
                        return Fail("ItemNotFound", "unknown code " + code);
                    long quantity = (long?)r["Quantity"] ?? 0;
                    if (item.Weighed && quantity <= 0) return Fail("WeightningRequired", "weight needed for " + item.Name);
                    return AddPosition(new Position { Plu = code, Item = item, UnitPrice = item.Price, Quantity = quantity > 0 ? quantity : 1000 });
                case "addLoyaltyCard":
                    string card = (string)(r["CardNumber"] ?? r["LoyaltyCardNumber"]);
                    if (string.IsNullOrEmpty(card)) return Fail("ExpectedLoyaltyCard", "no card number");
                    if (receipt != null && receipt.Positions.Any(p => p.Type == "LoyaltyCard")) return Fail("CannotAddEntry", "a loyalty card is on the receipt");
                    return AddPosition(new Position { Plu = card, Type = "LoyaltyCard", UnitPrice = 0, Item = new Item { Code = card, Name = "Loyalty card " + card, ProductType = "Food" } });
                case "addBoardingPass":
                    string pass = (string)r["BoardingPassNumber"];
                    if (string.IsNullOrEmpty(pass)) return Fail("CannotAddEntry", "no boarding pass number");
                    return AddPosition(new Position { Plu = pass, Type = "DutyFreeInfo", UnitPrice = 0, Item = new Item { Code = pass, Name = $"Boarding pass {r["FlightNumber"]} {r["DestinationAirport"]}", ProductType = "Food" } });
                case "voidEntry":
                    if (receipt == null) return Fail("NoReceipt", "no receipt");
                    int index = (int?)r["PositionNumber"] ?? -1;
                    if (index < 0 || index >= receipt.Positions.Count) return Fail("NoSuchPosition", "no position " + index, new JObject { ["Status"] = (int)TransactionCreationStatus.Error });
                    var removed = receipt.Positions[index];
                    receipt.Positions.RemoveAt(index);
                    return Ok(new JObject { ["Receipt"] = ReceiptJson(), ["Removed"] = new JArray(PositionJson(removed)), ["Status"] = (int)VoidEntryStatus.Success });
                case "voidTransaction":
                    if (receipt == null) return Fail("NoReceipt", "no receipt");
                    Close("voided");
                    return Ok(new JObject());
                case "changePrice":
                    if (receipt == null) return Fail("NoReceipt", "no receipt");
                    index = (int?)r["PositionNumber"] ?? -1;
                    if (index < 0 || index >= receipt.Positions.Count || r["NewPrice"] == null) return Fail("NoSuchPosition", "no position " + index);
                    receipt.Positions[index].UnitPrice = (long)r["NewPrice"];
                    return Ok(new JObject { ["Receipt"] = ReceiptJson() });
                case "beginEnteringPayment":
                case "endEnteringPayment":
                    if (receipt == null || receipt.Positions.Count == 0) return Fail("NoReceipt", "no receipt to pay");
                    receipt.EnteringPayment = verb == "beginEnteringPayment";
                    return Ok(new JObject { ["Receipt"] = ReceiptJson() });
                case "addTender":
                    if (receipt == null || receipt.Positions.Count == 0) return Fail("NoReceipt", "no receipt to pay");
                    if (!receipt.EnteringPayment) return Fail("PaymentNotAllowed", "payment not begun");
                    long due = receipt.Total - receipt.Paid;
                    receipt.Payments.Add(Tuple.Create((long?)r["Amount"] ?? due, (string)r["TenderType"] ?? "cash"));
                    var paidReceipt = ReceiptJson();
                    if (receipt.Paid >= receipt.Total) Close("paid");
                    return Ok(new JObject { ["Receipt"] = paidReceipt });
                case "specialOperation/serviceMenu":
                    SpecialOperations.Add("serviceMenu");
                    return Ok(new JObject { ["Receipt"] = ReceiptJson(), ["Effects"] = new JArray() });
                case "execute/cash-deposit":
                case "execute/cash-withdrawal":
                    long amount = (long?)r["Amount"] ?? 0;
                    if (LoggedUser == null) return Fail("CashierNotLoggedIn", "no user logged in");
                    if (verb.EndsWith("withdrawal") && amount > DrawerCash) return Fail("NotExecuted", "not enough cash in the drawer");
                    DrawerCash += verb.EndsWith("deposit") ? amount : -amount;
                    return Ok(new JObject());
                case "requestShutdown":
                    ShutdownRequested = true;
                    return Ok(new JObject());
                case "transformToInvoice":
                case "transformToFullInvoice":
                case "transformToSimplifiedInvoice":
                case "transformToStandardReceiptWithNip":
                case "transformToStandardReceipt":
                    if (receipt == null) return Fail("NoReceipt", "no receipt");
                    receipt.Nip = verb == "transformToStandardReceipt" ? null : (string)r["Nip"] ?? receipt.Nip;
                    receipt.Kind = verb == "transformToInvoice" ? "IsFullInvoice" : "Is" + verb.Substring("transformTo".Length);
                    return Ok(new JObject { ["Receipt"] = ReceiptJson() });
                case "getNfcCardData":
                case "getGiftCardData":
                case "getGiftCardDetails":
                case "addPaymentOrderByToken":
                case "cancelCardOperation":
                    return Fail("NotExecuted", verb + " is not modelled by the stand-in cash register");
                default:
                    return verb.StartsWith("specialOperation/") ? Fail("SpecialFunctionNotSupported", "unknown operation " + verb.Substring(17)) : null;
            }
        }

        private bool Open()
        {
            if (LoggedUser == null) return false;
            receipt = new Receipt { Id = ++transactionNumber, TransactionNumber = transactionNumber };
            return true;
        }

        private void Close(string how)
        {
            ClosedReceipts.Add(Tuple.Create(how, (JObject)ReceiptJson()));
            receipt = null;
        }

        private JObject AddPosition(Position position)
        {
            if (receipt == null && !Open()) return Fail("CashierNotLoggedIn", "no user logged in");
            if (receipt.EnteringPayment) return Fail("InappropriateStateError", "payment in progress");
            receipt.Positions.Add(position);
            return Ok(new JObject
            {
                ["ItemId"] = receipt.Positions.Count.ToString(CultureInfo.InvariantCulture), ["ItemCode"] = position.Plu,
                ["Entry"] = new JObject { ["Positions"] = new JArray(PositionJson(position)) }, ["Receipt"] = ReceiptJson()
            });
        }

        private static JObject Ok(JObject answer)
        {
            answer["Success"] = true;
            answer["ErrorType"] = (int)ErrorType.None;
            return answer;
        }

        private static JObject Fail(string errorType, string message, JObject answer = null)
        {
            answer = answer ?? new JObject();
            answer["Success"] = false;
            answer["ErrorType"] = Number<ErrorType>(errorType);
            answer["ErrorMessage"] = message;
            return answer;
        }

        private JToken ReceiptJson()
        {
            if (receipt == null) return JValue.CreateNull();
            var json = new JObject
            {
                ["FiscalDate"] = receipt.Start, ["Positions"] = new JArray(receipt.Positions.Select(PositionJson)),
                ["TransactionNumber"] = receipt.TransactionNumber, ["TotalDiscountValue"] = 0, ["NativePaymentTotalValue"] = receipt.Total,
                ["Payments"] = new JObject
                {
                    ["Payments"] = new JArray(receipt.Payments.Select(p => new JObject { ["Value"] = p.Item1, ["PaymentType"] = new JObject { ["Value"] = (int)TenderCode(p.Item2) }, ["DisplayName"] = p.Item2 })),
                    ["PaymentsAsDiscount"] = new JArray(),
                    ["NativePaymentChangeValue"] = Math.Max(0, receipt.Paid - receipt.Total), ["NativePaymentPaidValue"] = receipt.Paid
                },
                ["StartDate"] = receipt.Start, ["Id"] = receipt.Id,
                ["Customer"] = receipt.Nip == null ? null : new JObject { ["FiscalNumber"] = receipt.Nip },
                ["IsEnteringPaymentAllowed"] = receipt.Positions.Count > 0,
                ["Info"] = new JObject(), ["PromotionRealizationReport"] = new JObject { ["Realizations"] = new JArray() }
            };
            foreach (string kind in new[] { "IsFullInvoice", "IsSimplifiedInvoice", "IsStandardReceipt", "IsStandardReceiptWithNip" })
                json[kind] = receipt.Kind == kind;
            return json;
        }

        // Enums go over the wire as numbers: the client's deserializer cannot tell aliased names apart.
        private static int Number<T>(string name) => Convert.ToInt32(Enum.Parse(typeof(T), name));

        private static PaymentType.Code TenderCode(string tenderType) =>
            Enum.TryParse(tenderType, true, out PaymentType.Code code) ? code : PaymentType.Code.Other;

        private static JObject PositionJson(Position p) => new JObject
        {
            ["Plu"] = p.Plu, ["FullPlu"] = p.Plu, ["Type"] = Number<ReceiptPositionType>(p.Type), ["Article"] = ArticleJson(p.Item), ["Quantity"] = p.Quantity,
            ["UnitPrice"] = p.UnitPrice, ["PositionValue"] = p.Value, ["DiscountValue"] = 0, ["ManualDiscountValue"] = 0,
            ["IsWeightedOrValuePosition"] = p.Item.Weighed, ["Info"] = new JObject()
        };

        private static JObject ArticleJson(Item item) => new JObject
        {
            ["ArticleId"] = item.Id, ["ArticleName"] = item.Name, ["ProductTypeCode"] = Number<ProductTypeCode>(item.ProductType),
            ["SellMeasureUnitName"] = item.Weighed ? "kg" : "pcs", ["MinimumCustomerAge"] = item.MinimumAge, ["VisualVerify"] = item.VisualVerify,
            ["SellPrice"] = item.Price, ["IsDocument"] = item.IsDocument, ["RegularPrice"] = item.Price, ["WeightTolerancePermille"] = 0
        };
    }
}
