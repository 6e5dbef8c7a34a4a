/*
 * Exercises the cash register end to end: journal setup, cashier log-in, a full shift with sale
 * and return receipts, cash in and out and a Z-report, Z-report counting, a receipt's XML and the
 * goods catalogue. Cfg.App is swapped through reflection before crypto and database setup, and a
 * local fake tax server is started. UI tests run their forms on one shared STA thread with a
 * message loop and drive them by clicking private controls found through reflection. On that
 * thread a timer closes message boxes and hands the next modal dialog to the answer a test has
 * armed.
 */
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
        /// <summary>
        /// The "N" format gives 32 hex digits with no dashes; xUnit creates a new instance per
        /// test, so each test gets a new folder.
        /// </summary>
        private readonly string _Dir = Path.Combine(Path.GetTempPath(), "crtest-" + Guid.NewGuid().ToString("N"));
        private readonly FiscalServer.FiscalServer _Server;
        /// <summary>
        /// Folder of the test assembly, where objects.json and cashier.key are read from.
        /// </summary>
        private static readonly string Bin = Path.GetDirectoryName(typeof(CashRegisterTests).Assembly.Location);

        public CashRegisterTests()
        {
            var port = FreePort();
            var cfg = new AppConfig { DataPath = _Dir, ApiCmd = $"http://127.0.0.1:{port}/er/cmd", ApiDoc = $"http://127.0.0.1:{port}/er/doc" };
            // Replaced before the setup calls below run: DataPath puts the journal in _Dir
            // (Setup_CreatesJournalOnce finds cr.db there), and ApiCmd and ApiDoc point at the
            // fake server on the free port.
            typeof(Cfg).GetProperty("App").SetValue(null, cfg);
            Directory.CreateDirectory(_Dir);
            UniCrypt.Init(_Dir);
            DBSetup.Setup();
            // Listens on the same prefix that ApiCmd and ApiDoc share, with the objects.json file
            // from the test binaries.
            _Server = new FiscalServer.FiscalServer($"http://127.0.0.1:{port}/er/", Path.Combine(Bin, "objects.json"));
            _Server.Start();
        }

        public void Dispose()
        {
            _Server.Stop();
            DBSetup.Shutdown();
        }

        /// <summary>
        /// Binding to port 0 makes the OS choose a free loopback port, which is read back and
        /// released for the fake server.
        /// </summary>
        private static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        [Fact]
        public void Setup_CreatesJournalOnce()
        {
            // A second Setup on top of the constructor's must neither duplicate tables nor add a
            // DBVERSION row: "1:1" means one row, at version 1.
            DBSetup.Setup();
            using (var conn = DBConnect.Open())
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = "select count(*) from sqlite_master where type = 'table' and name in ('SHIFTS','CHECKHEAD','CHECKBODY','ZFORM','GOODS')";
                // SQLite returns count(*) as a 64-bit integer, hence 5L.
                Assert.Equal(5L, cmd.ExecuteScalar());
                cmd.CommandText = "select count(*) || ':' || max(VER) from DBVERSION";
                Assert.Equal("1:1", cmd.ExecuteScalar());
            }
            Assert.True(File.Exists(Path.Combine(_Dir, "cr.db")));
        }

        // Program.Main's UI thread, one for all tests (Mono's WinForms posts every await back to the first one): it runs
        // the message loop while a test's script drives a window; each message box the program shows is answered
        // (closed) and its text kept in the test's _Messages; the next other dialog it opens is given to Answer.
        private static List<string> Messages;
        /// <summary>
        /// Armed by Click just before a button press and cleared by the timer when it hands over a
        /// dialog, so each answer is used for at most one dialog.
        /// </summary>
        private static Action<Form> Answer;
        /// <summary>
        /// Lazy starts the UI thread on first use, from OnUiThread, and its default thread-safe
        /// mode makes sure just one such thread is created.
        /// </summary>
        private static readonly Lazy<Control> Ui = new Lazy<Control>(() =>
        {
            XDisplay.Ensure();
            Control ui = null;
            // The caller waits on this until the control exists and the timer runs, so BeginInvoke
            // has a handle to post to.
            var ready = new ManualResetEventSlim();
            var thread = new Thread(() =>
            {
                ui = new Control();
                // Creating the handle on this thread ties the control to it; BeginInvoke on the
                // control later posts to this thread's message loop.
                ui.CreateControl();
                // A WinForms timer ticks on the UI thread, every 50 ms here, so it can close forms
                // and run answers without cross-thread calls.
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    // ToList copies the matches first, because closing a box changes
                    // Application.OpenForms while it is being enumerated.
                    foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        // The text is read from the box's private msgbox_text field before the box
                        // is closed.
                        Messages.Add(Field<string>(box, "msgbox_text"));
                        box.Close();
                    }
                    var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.GetType().Name != "MessageBoxForm");
                    // Answer is copied and cleared before it runs, so a dialog still open at the
                    // next tick is not answered twice.
                    var answer = Answer;
                    if (dialog != null && answer != null)
                    {
                        Answer = null;
                        answer(dialog);
                    }
                };
                timer.Start();
                ready.Set();
                // Application.Run with no form keeps the loop going for the life of the process;
                // as a background thread it does not keep the test host alive.
                Application.Run();
            }) { IsBackground = true };
            // WinForms needs a single-threaded apartment on its UI thread.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.Wait();
            return ui;
        });

        /// <summary>
        /// Posts create and script to the UI thread and blocks the test until the form is disposed,
        /// or for at most 60 s; an exception from either is stored in done and rethrown by Wait
        /// inside an AggregateException.
        /// </summary>
        private void OnUiThread<TForm>(Func<TForm> create, Func<TForm, Task> script) where TForm : Form
        {
            // Points the static list at this test's own, so message boxes shown during this run
            // are recorded here.
            Messages = _Messages;
            var done = new TaskCompletionSource<bool>();
            // An async lambda passed as Action: the first await in script returns control to the
            // message loop, and the rest resumes on the UI thread.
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
            // A timeout fails the test instead of hanging it.
            Assert.True(done.Task.Wait(60000));
        }

        private readonly List<string> _Messages = new List<string>();

        private static T Field<T>(object owner, string name)
        {
            // Finds a non-public instance field declared on the runtime type itself; fields
            // declared on a base type are not found this way, and an unknown name ends in a
            // NullReferenceException.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        // Clicks the program's button and fills in (and closes) the dialog it opens with answer.
        private static void Click<TForm>(Control owner, string button, Action<TForm> answer) where TForm : Form
        {
            // Armed before the click, since the click may open a modal dialog whose ShowDialog
            // only returns after the timer has answered it.
            Answer = f => answer((TForm)f);
            Field<Button>(owner, button).PerformClick();
            // If the click opened no modal dialog, Answer is still set and the test fails here.
            Assert.Null(Answer);
        }

        // The cashier's log-in: key file and password, then the first register offered.
        private void LogIn(string password)
        {
            OnUiThread(() => new FormLogin(), form =>
            {
                Field<TextBox>(form, "tbKeyFile").Text = Path.Combine(Bin, "cashier.key");
                Field<TextBox>(form, "tbPassword").Text = password;
                ((Button)form.AcceptButton).PerformClick();
                // btOk takes the offered register; after a wrong password the key error appears as
                // a message box instead and CurrentRegister.RRO stays null.
                Field<Button>(form, "btOk").PerformClick();
                return Task.CompletedTask;
            });
        }

        // The cashier's receipt on the sale screen: each goods picked from the catalogue by code with its amount,
        // then paid (card, the rest in cash) and fiscalised.
        private static Guid Receipt(FormMain form, string menuItem, decimal card, params (string Code, decimal Amount)[] goods)
        {
            Field<ToolStripMenuItem>(form, menuItem).PerformClick();
            // The receipt screen is held in FormMain's private _UCCheck field.
            var screen = Field<UCCheck>(form, "_UCCheck");
            foreach (var g in goods)
                Click<FormAddGoods>(screen, "btAddGoods", f =>
                {
                    Field<TextBox>(f, "tbFilter").Text = g.Code;
                    Field<NumericUpDown>(f, "nudAmount").Value = g.Amount;
                    f.AcceptButton.PerformClick();
                });
            Click<FormAddCheckPays>(screen, "btPays", f =>
            {
                // The cash field starts at the amount due, so moving card from cash to card leaves
                // the rest in cash: with 186 due and card 86, cash becomes 100.
                Field<NumericUpDown>(f, "nudCash").Value -= card;
                Field<NumericUpDown>(f, "nudCard").Value = card;
                f.AcceptButton.PerformClick();
            });
            Field<Button>(screen, "btDoCheck").PerformClick();
            // The Uid of the screen's check is the key that Store.GetCheck looks up.
            return Field<DFSCheck>(screen, "_Check").Uid;
        }

        /// <summary>
        /// Cash put into or taken from the drawer: the chosen menu item shows the service screen,
        /// and the sum is fiscalised as entered.
        /// </summary>
        private static void CashService(FormMain form, string menuItem, decimal sum)
        {
            Field<ToolStripMenuItem>(form, menuItem).PerformClick();
            var screen = Field<UCCheckService>(form, "_UCCheckService");
            Field<NumericUpDown>(screen, "nudSum").Value = sum;
            Field<Button>(screen, "btDoCheck").PerformClick();
        }

        [Fact]
        public void LogIn_RefusesAWrongPassword()
        {
            // Cleared first, so a register left by an earlier log-in cannot make the assertion
            // pass.
            CurrentRegister.RRO = null;
            LogIn("qwerty1");
            Assert.Null(CurrentRegister.RRO);
            // The failed key read is reported as exactly one message box.
            Assert.Equal(new[] { "Помилка зчитування ключа: CRYPT_BAD_PASSWORD" }, _Messages);
        }

        [Fact]
        public void Main_ClosesAfterTheErrorWhenTheTaxServiceIsUnreachable()
        {
            LogIn("qwerty");
            // With the server gone, FormMain's state request fails; the form shows the error and
            // then hides itself.
            _Server.Stop();
            OnUiThread(() => new FormMain(), async form =>
            {
                // Polls at most 500 × 20 ms, about 10 s, for the form to hide.
                for (int i = 0; i < 500 && form.Visible; i++) await Task.Delay(20);
                Assert.False(form.Visible);
            });
            Assert.StartsWith("Помилка запиту стану РРО: ", _Messages.Single());
        }

        [Fact]
        public void Shift_Receipts_ZReport_Close()
        {
            LogIn("qwerty");
            Store.AddGoods(new DBGoodsItem { Code = "482001", Name = "Хліб", Price = 25.5m, TaxCode = "А", TaxPrc = 20 });
            // The second goods carries ExcisePrc 5 besides TaxPrc 20, which the Z-report shows as
            // FeeSumReal.
            Store.AddGoods(new DBGoodsItem { Code = "482002", Name = "Пиво", Price = 45m, TaxCode = "А", TaxPrc = 20, ExciseCode = "Б", ExcisePrc = 5 });
            OnUiThread(() => new FormMain(), async form =>
            {
                while (form.State == null) await Task.Delay(20);
                // State is filled after the form shows, which is why the loop above waits for it.
                Assert.Equal(CashRegisterState.Closed, form.State.State);
                await form.OpenShift();
                Assert.Equal(CashRegisterState.Opened, form.State.State);
                var shift = Store.GetShifts(DateTime.Today, DateTime.Today).Single();
                Assert.Equal(form.State.ShiftId, shift.ShiftId);

                // Sale: 2 × 25.5 = 51 and 3 × 45 = 135, total 186, paid 86 by card and 100 in
                // cash.
                var sale = Store.GetCheck(Receipt(form, "miSellCheck", 86m, ("482001", 2), ("482002", 3)));
                // A return of one item at 45, which the Z-report puts in SumRet.
                Receipt(form, "miOutCheck", 0, ("482002", 1));
                CashService(form, "miRcvFundsCheck", 500m);
                CashService(form, "miOutFundsCheck", 200m);
                Assert.Equal(186m, sale?.TotalSum);
                Assert.Equal(new (decimal?, decimal?, decimal?)[] { (2m, 25.5m, 51m), (3m, 45m, 135m) }, sale.Bodies.Select(b => (b.Amount, b.Price, b.Cost)));
                Assert.NotNull(sale.OrderTaxNum);

                await form.CloseShift(shift.DBId);
                Assert.Equal(CashRegisterState.Closed, form.State.State);
                var z = Store.GetZReport((long)shift.DBId);
                // Only the sale counts as realisation, 100 in cash plus 86 by card; the return
                // goes to SumRet.
                Assert.Equal(new (string, decimal?)[] { ("ГОТІВКА", 100m), ("КАРТКА", 86m) }, z.ZFormPay.ZFormRealiz.Select(r => (r.FormPayReal, r.SumPayReal)));
                Assert.Equal(45m, z.ZFormPay.SumRet);
                // Tax is included in gross sums and taken after excise: 51 × 20/120 = 8.50 and
                // 128.57 × 20/120 = 21.43.
                Assert.Equal(29.93m, z.ZFormSumReal.TaxSumReal);        // 51*20/120 + (135-6.43)*20/120
                Assert.Equal(6.43m, z.ZFormSumReal.FeeSumReal);         // 135*5/105
                Assert.Equal(500m, z.ServiceInput);
                Assert.Equal(200m, z.ServiceOutput);
                // Four receipts in the shift: the sale, the return, cash in and cash out.
                Assert.Equal(4, z.OrderCount);
                Assert.NotNull(Store.GetShiftById(shift.DBId).DateEnd);

                // A retry reuses the stored Z-report and only sends the close again (refused: the shift is closed).
                await form.CloseShift(shift.DBId);
                Assert.Equal(z.Uid, Store.GetZReport((long)shift.DBId).Uid);
            });
            // The third message is the server's refusal of the repeated close, after the
            // close-error prefix.
            Assert.Equal(new[] { "Зміну відкрито", "Зміну закрито", "Помилка закриття зміни:" + Environment.NewLine + "Зміну не відкрито" }, _Messages);
        }

        [Fact]
        public void ZReport_CountsEveryReturnReceipt()
        {
            using (var conn = DBConnect.Open())
            using (var cmd = conn.CreateCommand())
            {
                // Written straight into the journal for shift 7: one DOCTYPE 0 row and two DOCTYPE
                // 1 rows, so all three count as orders and the two DOCTYPE 1 rows count as
                // returns.
                cmd.CommandText = "insert into CHECKHEAD (SHIFTID, DOCTYPE, ORDERNUM, TOTALSUM) values (7, 0, 1, 10), (7, 1, 2, 5), (7, 1, 3, 4)";
                cmd.ExecuteNonQuery();
            }
            var z = Store.FillZReport(7, new DFSZReport());
            Assert.Equal(3, z.OrderCount);
            Assert.Equal(2, z.OrderExpCount);
        }

        [Fact]
        public void Check_WritesCp1251Xml()
        {
            LogIn("qwerty");
            var check = new DFSCheck(DFSCheckDocType.RETURN_SALE, UniCrypt.CurrentCert.CertInfo, CurrentRegister.TaxItem, CurrentRegister.RRO)
                { Uid = Guid.NewGuid(), OrderDate = new DateTime(2026, 1, 2, 3, 4, 5), OrderNum = 7, Bodies = new List<DFSCheckBody> { new DFSCheckBody { Code = "1", Name = "Товар 1", UnitName = "шт", Amount = 1.5m, Price = 10m, Cost = 15m, TaxCode = "А", TaxPrc = 20, Letter = "А" } }, TotalSum = 15m };
            // Fills the tax of the body before writing: 15 with 20% included gives 15 × 20/120 =
            // 2.50.
            check.CalcTaxes();
            // Decoded as code page 1251, matching the encoding the XML declares, so the Cyrillic
            // cashier name compares as text.
            var xml = Encoding.GetEncoding(1251).GetString(check.WriteByteArray());
            Assert.Contains("encoding=\"windows-1251\"", xml);
            // A return sale is written as DOCTYPE 0 with DOCSUBTYPE 1.
            Assert.Contains("<DOCTYPE>0</DOCTYPE>", xml);
            Assert.Contains("<DOCSUBTYPE>1</DOCSUBTYPE>", xml);
            // ORDERDATE is written as ddMMyyyy.
            Assert.Contains("<ORDERDATE>02012026</ORDERDATE>", xml);
            // Amounts carry three decimals, sums two.
            Assert.Contains("<AMOUNT>1.500</AMOUNT>", xml);
            Assert.Contains("<TAXSUM>2.50</TAXSUM>", xml);
            // The cashier name comes from the certificate read from cashier.key at log-in.
            Assert.Contains("<CASHIER>Петренко Іван Петрович</CASHIER>", xml);
            Assert.DoesNotContain("<INN>", xml);
        }

        [Fact]
        public void Goods_AddFilterUpdateDelete()
        {
            // Works on the store alone, with no log-in.
            var bread = Store.AddGoods(new DBGoodsItem { Code = "482001", Name = "Хліб білий", Price = 25.5m, TaxCode = "А", TaxPrc = 20 });
            Store.AddGoods(new DBGoodsItem { Code = "482002", Name = "Пиво світле", Price = 45m });
            // Name filtering ignores case for Cyrillic too: the upper-case filter finds the
            // lower-case word.
            Assert.Equal(new[] { "Хліб білий" }, Store.GetGoods("БІЛ").Select(g => g.Name));
            // The filter matches codes too: both codes start with 4820.
            Assert.Equal(2, Store.GetGoods("4820").Count());
            Assert.True(Store.HasGoodsByCode("482002"));

            bread.Price = 27m;
            Store.UpdGoods(bread);
            Assert.Equal(27m, Store.GetGoods("482001").Single().Price);

            // Deleted by database id, after which its code is no longer found.
            Store.DelGoods(bread.DBId);
            Assert.False(Store.HasGoodsByCode("482001"));
        }
    }
}
