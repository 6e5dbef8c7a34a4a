using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CashRegister.Core;
using CashRegister.DB;
using CashRegister.DB.Setup;
using CashRegister.DFS;
using CashRegister.UI;
using Devices.Tests;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CashRegister.Tests
{
    // Each test gets its own data folder (journal cr.db) and its own fake tax service on 127.0.0.1.
    public class CashRegisterTests : IDisposable
    {
        private readonly string _Dir = Path.Combine(Path.GetTempPath(), "crtest-" + Guid.NewGuid().ToString("N"));
        private readonly FiscalServer.FiscalServer _Server;
        private static readonly string Bin = Path.GetDirectoryName(typeof(CashRegisterTests).Assembly.Location);

        public CashRegisterTests()
        {
            var port = FreePort();
            var cfg = new AppConfig { DataPath = _Dir, ApiCmd = $"http://127.0.0.1:{port}/er/cmd", ApiDoc = $"http://127.0.0.1:{port}/er/doc" };
            typeof(Cfg).GetProperty("App").SetValue(null, cfg);
            Directory.CreateDirectory(_Dir);
            UniCrypt.Init(_Dir);
            DBSetup.Setup();
            _Server = new FiscalServer.FiscalServer($"http://127.0.0.1:{port}/er/", Path.Combine(Bin, "objects.json"));
            _Server.Start();
            UniCryptException.ThrowIfError(UniCrypt.ReadKey(Path.Combine(Bin, "cashier.key"), "qwerty"));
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

        private static DFSCheckBody Line(string code, decimal amount, decimal price, decimal? excisePrc)
        {
            return new DFSCheckBody { Code = code, Name = "Товар " + code, UnitName = "шт", Amount = amount, Price = price, Cost = (amount * price).Round2(),
                TaxCode = "А", TaxPrc = 20, Letter = "А", ExciseCode = excisePrc.HasValue ? "Б" : null, ExcisePrc = excisePrc, LetterExcise = excisePrc.HasValue ? "Б" : null };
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

        // Program.Main's UI thread, one for all tests (Mono's WinForms posts every await back to the first one): it runs
        // the message loop while a test's script drives a window; each message box the program shows is answered
        // (closed) and its text kept in the test's _Messages.
        private static List<string> Messages;
        private static readonly Lazy<Control> Ui = new Lazy<Control>(() =>
        {
            XDisplay.Ensure();
            Control ui = null;
            var ready = new ManualResetEventSlim();
            var thread = new Thread(() =>
            {
                ui = new Control();
                ui.CreateControl();
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        Messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                        box.Close();
                    }
                };
                timer.Start();
                ready.Set();
                Application.Run();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.Wait();
            return ui;
        });

        private void OnUiThread<TForm>(Func<TForm> create, Func<TForm, Task> script) where TForm : Form
        {
            Messages = _Messages;
            var done = new TaskCompletionSource<bool>();
            Ui.Value.BeginInvoke(new Action(async () =>
            {
                try
                {
                    using (var form = create())
                    {
                        form.Show();
                        await script(form);
                    }
                    done.SetResult(true);
                }
                catch (Exception ex) { done.SetException(ex); }
            }));
            Assert.True(done.Task.Wait(60000));
        }

        private readonly List<string> _Messages = new List<string>();

        private static void SelectFirstRegister()
        {
            CurrentRegister.TaxItem = DFSApi.CmdObjects()[0];
            CurrentRegister.RRO = CurrentRegister.TaxItem.CashRegisters[0];
        }

        private static DFSCheck Check(int shiftId, DFSCheckDocType type, decimal sum, params DFSCheckBody[] lines)
        {
            var check = new DFSCheck(type, UniCrypt.CurrentCert.CertInfo, CurrentRegister.TaxItem, CurrentRegister.RRO)
                { Uid = Guid.NewGuid(), ShiftId = shiftId, OrderDate = DateTime.Now, OrderNum = DFSApi.GetNextCheckNum(), TotalSum = sum };
            if (lines.Length > 0)
            {
                check.Bodies = lines.ToList();
                check.CalcTaxes();
                check.Pays = new List<DFSCheckPay> { new DFSCheckPay { PaymentForm = PaymentForm.Cash, Sum = sum } };
            }
            return check;
        }

        [Fact]
        public void LogIn_RefusesAWrongPassword()
        {
            OnUiThread(() => new FormLogin(), form =>
            {
                var boxes = form.Controls.OfType<TextBox>().ToArray();
                boxes[0].Text = Path.Combine(Bin, "cashier.key");
                boxes[1].Text = "qwerty1";
                ((Button)form.AcceptButton).PerformClick();
                Assert.Empty(form.Controls.OfType<ListBox>().Single().Items);
                return Task.CompletedTask;
            });
            Assert.Equal(new[] { "Помилка зчитування ключа: CRYPT_BAD_PASSWORD" }, _Messages);
        }

        [Fact]
        public void Shift_Receipts_ZReport_Close()
        {
            SelectFirstRegister();
            OnUiThread(() => new FormMain(), async form =>
            {
                while (form.State == null) await Task.Delay(20);
                Assert.Equal(CashRegisterState.Closed, form.State.State);
                await form.OpenShift();
                Assert.Equal(CashRegisterState.Opened, form.State.State);
                var shift = Store.GetShifts(DateTime.Today, DateTime.Today).Single();
                Assert.Equal(form.State.ShiftId, shift.ShiftId);

                var sale = Check(shift.DBId, DFSCheckDocType.SALE, 186m, Line("1", 2, 25.50m, null), Line("2", 3, 45m, 5m));
                Assert.True(form.RegisterCheck(sale));
                Assert.True(form.RegisterCheck(Check(shift.DBId, DFSCheckDocType.RETURN_SALE, 45m, Line("2", 1, 45m, 5m))));
                Assert.True(form.RegisterCheck(Check(shift.DBId, DFSCheckDocType.InFunds, 500m)));
                Assert.True(form.RegisterCheck(Check(shift.DBId, DFSCheckDocType.OutFunds, 200m)));
                var stored = Store.GetCheck(sale.Uid);
                Assert.Equal(new[] { 51m, 135m }, stored.Bodies.Select(b => b.Cost.Value));
                Assert.NotNull(stored.OrderTaxNum);

                await form.CloseShift(shift.DBId);
                Assert.Equal(CashRegisterState.Closed, form.State.State);
                var z = Store.GetZReport((long)shift.DBId);
                Assert.Equal(186m, z.ZFormPay.SumReal);
                Assert.Equal(45m, z.ZFormPay.SumRet);
                Assert.Equal(29.93m, z.ZFormSumReal.TaxSumReal);        // 51*20/120 + (135-6.43)*20/120
                Assert.Equal(6.43m, z.ZFormSumReal.FeeSumReal);         // 135*5/105
                Assert.Equal(500m, z.ServiceInput);
                Assert.Equal(200m, z.ServiceOutput);
                Assert.Equal(4, z.OrderCount);
                Assert.NotNull(Store.GetShiftById(shift.DBId).DateEnd);

                // A retry reuses the stored Z-report and only sends the close again (refused: the shift is closed).
                await form.CloseShift(shift.DBId);
                Assert.Equal(z.Uid, Store.GetZReport((long)shift.DBId).Uid);
            });
            Assert.Equal(new[] { "Зміну відкрито", "Зміну закрито", "Помилка закриття зміни:" + Environment.NewLine + "Зміну не відкрито" }, _Messages);
        }

        [Fact]
        public void Check_WritesCp1251Xml()
        {
            SelectFirstRegister();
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
