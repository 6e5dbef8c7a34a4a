/*
 * STAND-IN for the tax service's fiscal API (an outside server that cannot be had). It listens on
 * the prefix given (default http://127.0.0.1:8088/er/) and keeps, in memory, the state of the
 * registers listed in objects.json.
 *   POST <prefix>cmd: signed UTF-8 JSON {Command,...}. "Objects" answers the taxpayer objects with
 *     their registers; "CashRegisterState" {NumFiscal} answers {State,ShiftId,Name,NextLocalNum,...}.
 *     Shifts are numbered across all registers, as documents are: a ShiftId names one register's shift.
 *   POST <prefix>doc: signed cp1251 XML, CHECK (DOCTYPE 1 open shift, 2 close shift, 0 receipts with
 *     DOCSUBTYPE 0 sale, 1 return, 2 cash-in, 3 cash-out) or ZFORM. It answers a signed TICKET with
 *     the next fiscal number, or ERRORCODE/ERRORTEXT when the document breaks a rule: wrong local
 *     number, shift not open / already open, close without a Z-report, totals not matching lines
 *     or payments.
 * A request that cannot be read (bad signature, unknown command or register) gets 400 with a text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using CashRegister.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace FiscalServer
{
    public class FiscalServer
    {
        private class Register
        {
            public long NumFiscal;
            public bool Opened;
            public int ShiftId;
            public string Name;
            public long NextLocalNum = 1;
            public bool ZDone;
        }

        private static readonly byte[] ServerCert = Encoding.UTF8.GetBytes("NAME=Фіскальний сервер (stand-in)");
        private readonly HttpListener _Listener = new HttpListener();
        private readonly JObject _Objects;
        private readonly Dictionary<long, Register> _Registers = new Dictionary<long, Register>();
        private long _LastFiscalNum = 1000000;
        private int _LastShiftId;

        public FiscalServer(string prefix, string objectsFile)
        {
            _Objects = JObject.Parse(File.ReadAllText(objectsFile));
            foreach (var r in _Objects["TaxObjects"].SelectMany(o => o["CashRegisters"]))
                _Registers[(long)r["NumFiscal"]] = new Register { NumFiscal = (long)r["NumFiscal"] };
            _Listener.Prefixes.Add(prefix);
        }

        public void Start()
        {
            _Listener.Start();
            new Thread(() =>
            {
                while (_Listener.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = _Listener.GetContext(); } catch { return; }
                    Handle(ctx);
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            _Listener.Close();
        }

        private void Handle(HttpListenerContext ctx)
        {
            int status = 200;
            byte[] answer;
            try
            {
                byte[] body;
                using (var ms = new MemoryStream()) { ctx.Request.InputStream.CopyTo(ms); body = ms.ToArray(); }
                int rc = UniCrypt.VerifySign(body, out byte[] data, out UAExtCertInfo signer);
                if (rc != 0) throw new ArgumentException("Підпис не перевірено: " + (CryptErrors)rc);
                lock (_Registers)
                    answer = ctx.Request.Url.AbsolutePath.EndsWith("/cmd") ? Command(data) : Document(data);
            }
            catch (ArgumentException e)
            {
                status = 400;
                answer = Encoding.UTF8.GetBytes(e.Message);
                Log("400 " + e.Message);
            }
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = status == 200 ? "application/octet-stream" : "text/plain; charset=utf-8";
            ctx.Response.ContentLength64 = answer.Length;
            ctx.Response.OutputStream.Write(answer, 0, answer.Length);
            ctx.Response.Close();
        }

        private Register Find(long numFiscal)
        {
            if (!_Registers.TryGetValue(numFiscal, out Register reg)) throw new ArgumentException("РРО " + numFiscal + " не знайдено");
            return reg;
        }

        private byte[] Command(byte[] data)
        {
            var cmd = JObject.Parse(Encoding.UTF8.GetString(data));
            object result;
            switch ((string)cmd["Command"])
            {
                case "Objects":
                    result = _Objects;
                    break;
                case "CashRegisterState":
                    var reg = Find((long)cmd["NumFiscal"]);
                    result = new { State = reg.Opened ? 1 : 0, reg.ShiftId, reg.Name, IssuerId = (string)null, Serial = (string)null, reg.NextLocalNum };
                    break;
                default:
                    throw new ArgumentException("Невідома команда " + cmd["Command"]);
            }
            Log("cmd " + cmd["Command"]);
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(result));
        }

        private static string Text(XmlNode root, string path)
        {
            return root.SelectSingleNode(path)?.InnerText;
        }

        private static decimal Sum(XmlNode root, string path)
        {
            return root.SelectNodes(path).Cast<XmlNode>().Sum(n => decimal.Parse(n.InnerText, CultureInfo.InvariantCulture));
        }

        private string CheckRules(XmlNode doc, Register reg, long orderNum)
        {
            if (orderNum != reg.NextLocalNum) return "Невірний локальний номер документа " + orderNum + ", очікується " + reg.NextLocalNum;
            if (doc.Name == "ZFORM")
                return reg.Opened ? null : "Зміну не відкрито";
            string type = Text(doc, "CHECKHEAD/DOCTYPE");
            if (type == "1") return reg.Opened ? "Зміну вже відкрито" : null;
            if (!reg.Opened) return "Зміну не відкрито";
            if (type == "2") return reg.ZDone ? null : "Зміну не можна закрити без Z-звіту";
            decimal total = Sum(doc, "CHECKTOTAL/TOTALSUM");
            if (doc.SelectNodes("CHECKBODY/ROW").Count > 0 && Sum(doc, "CHECKBODY/ROW/COST") != total)
                return "Сума чека не дорівнює сумі рядків";
            if (doc.SelectNodes("CHECKPAY/ROW").Count > 0 && Sum(doc, "CHECKPAY/ROW/SUM") != total)
                return "Сума оплат не дорівнює сумі чека";
            return null;
        }

        private byte[] Document(byte[] data)
        {
            var xd = new XmlDocument();
            using (var ms = new MemoryStream(data)) xd.Load(ms);
            var doc = xd.DocumentElement;
            string head = doc.Name == "ZFORM" ? "ZFORMHEAD" : "CHECKHEAD";
            var reg = Find(long.Parse(Text(doc, head + "/CASHREGISTERNUM") ?? "0"));
            long orderNum = long.Parse(Text(doc, head + "/ORDERNUM"));
            string error = CheckRules(doc, reg, orderNum);
            long fiscalNum = 0;
            if (error == null)
            {
                fiscalNum = ++_LastFiscalNum;
                reg.NextLocalNum = orderNum + 1;
                if (doc.Name == "ZFORM")
                    reg.ZDone = true;
                else if (Text(doc, "CHECKHEAD/DOCTYPE") == "1")
                {
                    reg.Opened = true;
                    reg.ShiftId = ++_LastShiftId;
                    reg.ZDone = false;
                    reg.Name = Text(doc, "CHECKHEAD/CASHIER");
                }
                else if (Text(doc, "CHECKHEAD/DOCTYPE") == "2")
                    reg.Opened = false;
            }
            Log($"doc {doc.Name} {Text(doc, head + "/DOCTYPE")}/{Text(doc, head + "/DOCSUBTYPE")} RRO {reg.NumFiscal} №{orderNum} " +
                $"total {Text(doc, "CHECKTOTAL/TOTALSUM") ?? Text(doc, "ZFORMSUMREAL/TOTALSUMREAL")} -> " + (error ?? "fiscal " + fiscalNum));

            using (var ms = new MemoryStream())
            {
                using (var w = new XmlTextWriter(ms, Encoding.GetEncoding(1251)))
                {
                    w.WriteStartDocument();
                    w.WriteStartElement("TICKET");
                    w.WriteElementString("UID", Text(doc, head + "/UID"));
                    w.WriteElementString("ORDERDATE", DateTime.Now.ToString("ddMMyyyy"));
                    w.WriteElementString("ORDERTIME", DateTime.Now.ToString("HHmmss"));
                    w.WriteElementString("ORDERNUM", orderNum.ToString());
                    if (error == null) w.WriteElementString("ORDERTAXNUM", fiscalNum.ToString());
                    w.WriteElementString("ERRORCODE", error == null ? "0" : "1");
                    if (error != null) w.WriteElementString("ERRORTEXT", error);
                    w.WriteEndElement();
                    w.WriteEndDocument();
                }
                int rc = UniCrypt.MakeFirstSign(ms.ToArray(), ServerCert, ServerCert, null, out byte[] signed);
                UniCryptException.ThrowIfError(rc);
                return signed;
            }
        }

        private static void Log(string line)
        {
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss ") + line);
        }

        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8088/er/";
            string objects = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "objects.json");
            var server = new FiscalServer(prefix, objects);
            server.Start();
            Log("listening on " + prefix);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
