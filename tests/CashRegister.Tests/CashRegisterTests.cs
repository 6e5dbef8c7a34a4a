using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using CashRegister.Core;
using CashRegister.DB;
using CashRegister.DB.Setup;
using CashRegister.DFS;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CashRegister.Tests
{
    // Each test gets its own data folder (journal cr.db) and its own fake tax service on 127.0.0.1.
    public class CashRegisterTests : IDisposable
    {
        private readonly string _Dir = Path.Combine(Path.GetTempPath(), "crtest-" + Guid.NewGuid().ToString("N"));
        private readonly FiscalServer.FiscalServer _Server;

        public CashRegisterTests()
        {
            var port = FreePort();
            var cfg = new AppConfig { DataPath = _Dir, ApiCmd = $"http://127.0.0.1:{port}/er/cmd", ApiDoc = $"http://127.0.0.1:{port}/er/doc" };
            typeof(Cfg).GetProperty("App").SetValue(null, cfg);
            Directory.CreateDirectory(_Dir);
            UniCrypt.Init(_Dir);
            DBSetup.Setup();
            _Server = new FiscalServer.FiscalServer($"http://127.0.0.1:{port}/er/", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "objects.json"));
            _Server.Start();
            UniCryptException.ThrowIfError(UniCrypt.ReadKey(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cashier.key"), "qwerty"));
        }

        public void Dispose()
        {
            _Server.Stop();
            DBSetup.Shutdown();
        }

        private static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        // The log-in step: the service's objects, the first register made current, its state read.
        private CmdCashRegisterStateResp LogIn()
        {
            var objects = DFSApi.CmdObjects();
            CurrentRegister.TaxItem = objects[0];
            CurrentRegister.RRO = objects[0].CashRegisters[0];
            var state = DFSApi.CmdCashRegisterState(CurrentRegister.RRO.NumFiscal);
            DFSApi.SetNextCheckNum(state.NextLocalNum);
            return state;
        }

        // What FormMain.OpenShift does after the service accepted the document.
        private DBShift OpenShift()
        {
            var ret = DFSApi.OpenShift(DFSApi.GetNextCheckNum());
            Assert.False(ret.Item1.IsError, ret.Item1.ToString());
            var state = DFSApi.CmdCashRegisterState(CurrentRegister.RRO.NumFiscal);
            var shift = Store.GetCreateShift(state.ShiftId, CurrentRegister.TaxItem, CurrentRegister.RRO, UniCrypt.CurrentCert.CertInfo);
            ret.Item2.OrderTaxNum = ret.Item1.OrderTaxNum;
            ret.Item2.ShiftId = shift.DBId;
            Store.AddCheck(ret.Item2);
            return shift;
        }

        private static DFSCheckBody Line(string code, decimal amount, decimal price, decimal? excisePrc)
        {
            return new DFSCheckBody { Code = code, Name = "Товар " + code, UnitName = "шт", Amount = amount, Price = price, Cost = (amount * price).Round2(),
                TaxCode = "А", TaxPrc = 20, Letter = "А", ExciseCode = excisePrc.HasValue ? "Б" : null, ExcisePrc = excisePrc, LetterExcise = excisePrc.HasValue ? "Б" : null };
        }

        // What UCCheck / UCCheckService and FormMain.RegisterCheck do for one document.
        private DFSCheck Register(int shiftId, DFSCheckDocType type, decimal sum, params DFSCheckBody[] lines)
        {
            var check = new DFSCheck(type, UniCrypt.CurrentCert.CertInfo, CurrentRegister.TaxItem, CurrentRegister.RRO) { Uid = Guid.NewGuid(), ShiftId = shiftId };
            if (lines.Length > 0)
            {
                check.Bodies = lines.ToList();
                check.CalcTaxes();
                check.TotalSum = lines.Sum(l => l.Cost.Value);
                check.Pays = new List<DFSCheckPay> { new DFSCheckPay { PaymentForm = PaymentForm.Cash, Sum = check.TotalSum } };
            }
            else
                check.TotalSum = sum;
            check.OrderDate = DateTime.Now;
            check.OrderNum = DFSApi.GetNextCheckNum();
            var ticket = DFSApi.SendCheck(check);
            Assert.False(ticket.IsError, ticket.ToString());
            check.OrderTaxNum = ticket.OrderTaxNum;
            return Store.AddCheck(check);
        }

        [Fact]
        public void Setup_CreatesJournalOnce()
        {
            DBSetup.Setup();
            using (var conn = DBConnect.Open())
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = "select count(*) from sqlite_master where type = 'table' and name in ('SHIFTS','CHECKHEAD','CHECKBODY','ZFORM','GOODS')";
                Assert.Equal(5L, cmd.ExecuteScalar());
                cmd.CommandText = "select count(*) || ':' || max(VER) from DBVERSION";
                Assert.Equal("1:1", cmd.ExecuteScalar());
            }
            Assert.True(File.Exists(Path.Combine(_Dir, "cr.db")));
        }

        [Fact]
        public void Shift_Receipts_ZReport_Close()
        {
            Assert.Equal(CashRegisterState.Closed, LogIn().State);
            var shift = OpenShift();
            Assert.Equal(CashRegisterState.Opened, DFSApi.CmdCashRegisterState(CurrentRegister.RRO.NumFiscal).State);

            var sale = Register(shift.DBId, DFSCheckDocType.SALE, 0, Line("1", 2, 25.50m, null), Line("2", 3, 45m, 5m));
            Assert.Equal(186m, sale.TotalSum);
            Assert.Equal(29.93m, sale.Taxes.Single().TaxSum);        // 51*20/120 + (135-6.43)*20/120
            Assert.Equal(6.43m, sale.Excises.Single().ExciseSum);    // 135*5/105
            Register(shift.DBId, DFSCheckDocType.RETURN_SALE, 0, Line("2", 1, 45m, 5m));
            Register(shift.DBId, DFSCheckDocType.InFunds, 500m);
            Register(shift.DBId, DFSCheckDocType.OutFunds, 200m);

            var stored = Store.GetCheck(sale.Uid);
            Assert.Equal(DFSCheckDocType.Sell, stored.DocType);
            Assert.Equal(new[] { 51m, 135m }, stored.Bodies.Select(b => b.Cost.Value));
            Assert.Equal(sale.OrderTaxNum, stored.OrderTaxNum);

            // FormMain.CloseShift: Z-report from the shift's receipts, sent, stored, then the close document.
            var z = new DFSZReport(UniCrypt.CurrentCert.CertInfo, CurrentRegister.TaxItem, CurrentRegister.RRO) { OrderNum = DFSApi.GetNextCheckNum() };
            z = Store.FillZReport(shift.DBId, z);
            Assert.Equal(186m, z.ZFormPay.SumReal);
            Assert.Equal(45m, z.ZFormPay.SumRet);
            Assert.Equal(29.93m, z.ZFormSumReal.TaxSumReal);
            Assert.Equal(6.43m, z.ZFormSumReal.FeeSumReal);
            Assert.Equal(7.14m, z.ZFormSumRetunrn.TaxSumRet);
            Assert.Equal(500m, z.ServiceInput);
            Assert.Equal(200m, z.ServiceOutput);
            Assert.Equal(4, z.OrderCount);
            Assert.Equal(1, z.OrderExpCount);
            var zTicket = DFSApi.SendZReport(z);
            Assert.False(zTicket.IsError, zTicket.ToString());
            z.OrderTaxNum = zTicket.OrderTaxNum;
            Store.AddZReport(shift.DBId, z);

            // A retry finds the stored Z-report instead of building a new one.
            var again = Store.GetZReport((long)shift.DBId);
            Assert.Equal(z.Uid, again.Uid);
            Assert.Equal(186m, again.ZFormSumReal.TotalSumReal);
            Assert.Equal(new[] { PaymentForm.Cash }, again.ZFormPay.ZFormRealiz.Select(r => r.FormPayReal));

            var close = DFSApi.CloseShift();
            Assert.False(close.Item1.IsError, close.Item1.ToString());
            close.Item2.ShiftId = shift.DBId;
            Store.AddCheck(close.Item2);
            Store.SetShiftDateEnd(shift.DBId);
            Assert.Equal(CashRegisterState.Closed, DFSApi.CmdCashRegisterState(CurrentRegister.RRO.NumFiscal).State);

            var heads = Store.GetCheckHeads(shift.DBId).ToList();
            Assert.Equal(DBCheckHeadsType.ZReport, heads.Last().HeadType);
            Assert.Equal(DBCheckHeadsType.FiscalReturn, heads[2].HeadType);
            Assert.NotNull(Store.GetShifts(DateTime.Today, DateTime.Today).Single().DateEnd);
        }

        [Fact]
        public void Service_RejectsDocumentsBreakingShiftRules()
        {
            LogIn();
            var check = new DFSCheck(DFSCheckDocType.SALE, UniCrypt.CurrentCert.CertInfo, CurrentRegister.TaxItem, CurrentRegister.RRO)
                { Uid = Guid.NewGuid(), OrderDate = DateTime.Now, OrderNum = DFSApi.GetNextCheckNum(), Bodies = new List<DFSCheckBody> { Line("1", 1, 10m, null) }, TotalSum = 10m };
            var ticket = DFSApi.SendCheck(check);
            Assert.True(ticket.IsError);
            Assert.Equal("Зміну не відкрито", ticket.ToString());
            Assert.Null(Store.GetCheck(check.Uid));

            OpenShift();
            var close = DFSApi.CloseShift();                  // no Z-report yet
            Assert.True(close.Item1.IsError);
            Assert.Contains("Z-звіту", close.Item1.ToString());
        }

        [Fact]
        public void Check_WritesCp1251Xml()
        {
            LogIn();
            var check = new DFSCheck(DFSCheckDocType.RETURN_SALE, UniCrypt.CurrentCert.CertInfo, CurrentRegister.TaxItem, CurrentRegister.RRO)
                { Uid = Guid.NewGuid(), OrderDate = new DateTime(2026, 1, 2, 3, 4, 5), OrderNum = 7, Bodies = new List<DFSCheckBody> { Line("1", 1.5m, 10m, null) }, TotalSum = 15m };
            check.CalcTaxes();
            var xml = Encoding.GetEncoding(1251).GetString(check.WriteByteArray());
            Assert.Contains("encoding=\"windows-1251\"", xml);
            Assert.Contains("<DOCTYPE>0</DOCTYPE>", xml);
            Assert.Contains("<DOCSUBTYPE>1</DOCSUBTYPE>", xml);
            Assert.Contains("<ORDERDATE>02012026</ORDERDATE>", xml);
            Assert.Contains("<AMOUNT>1.500</AMOUNT>", xml);
            Assert.Contains("<TAXSUM>2.50</TAXSUM>", xml);
            Assert.Contains("<CASHIER>Петренко Іван Петрович</CASHIER>", xml);
            Assert.DoesNotContain("<INN>", xml);
        }

        [Fact]
        public void Goods_AddFilterUpdateDelete()
        {
            var bread = Store.AddGoods(new DBGoodsItem { Code = "482001", Name = "Хліб білий", Price = 25.5m, TaxCode = "А", TaxPrc = 20 });
            Store.AddGoods(new DBGoodsItem { Code = "482002", Name = "Пиво світле", Price = 45m });
            Assert.Equal(new[] { "Хліб білий" }, Store.GetGoods("БІЛ").Select(g => g.Name));
            Assert.Equal(2, Store.GetGoods("4820").Count());
            Assert.True(Store.HasGoodsByCode("482002"));

            bread.Price = 27m;
            Store.UpdGoods(bread);
            Assert.Equal(27m, Store.GetGoods("482001").Single().Price);

            Store.DelGoods(bread.DBId);
            Assert.False(Store.HasGoodsByCode("482001"));
        }
    }
}
