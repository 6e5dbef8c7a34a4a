/*
 * Tests the cash register's application loop by running ApplicationImpl.MainLoop on the test
 * thread over queued events. Test states write their lifecycle hooks and the events they handle
 * into a shared log, and each test then compares that log, spooler calls or invoke results with
 * the expected ones. The tests reach the application through process-wide singletons such as
 * SessionManager, EventQueue, ThreadManager, Devices, StateFactory and Config, so each test sets
 * the pieces it needs before the loop starts. Each loop run ends with a queued call to
 * ThreadManager.Instance.StopAllThreads, after which MainLoop returns. The last test instead
 * starts the console program as a separate process and checks its exit code, its output and the
 * connection it makes to a local listener.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using CashRegister;
using CashRegister.Application;
using CashRegister.Base.Interfaces;
using CashRegister.Engine.Base;
using CashRegister.Engine.Devices;
using CashRegister.Engine.Events;
using CashRegister.Engine.Helpers;
using CashRegister.Engine.States;
using CashRegister.Entities;
using Core.Configuration;
using Core.Configuration.Memory;
using Core.Multithreading;
using Xunit;

namespace CashRegister.Engine.Tests
{
    public class ApplicationTests
    {
        /// <summary>
        /// All TestStates of one test share this log. xUnit creates a new instance of the test
        /// class for each test, so every test starts with an empty log.
        /// </summary>
        private readonly List<string> log = new List<string>();

        /// <summary>
        /// Records each lifecycle hook as a short line in the log. It exposes the protected
        /// state-change calls so that a handler can drive transitions from inside HandleEvent.
        /// </summary>
        private class TestState : State
        {
            private readonly List<string> log;
            private readonly Action<TestState, Event> handle;

            public TestState(string name, List<string> log, Action<TestState, Event> handle = null) : base(name)
            {
                this.log = log;
                this.handle = handle;
            }

            protected override void Initialize() { log.Add("init " + Name); }
            protected override void Deinitialize() { log.Add("deinit " + Name); }
            protected override void ClosingChildModalState() { log.Add("back to " + Name); }
            protected override void ActivationAfterSwitchSession() { log.Add("resumed " + Name); }

            protected override bool HandleEvent(Event e)
            {
                log.Add(Name + " " + e.Message);
                if (handle != null)
                    handle(this, e);
                return true;
            }

            public void Exit(State state) { ExitToState(state); }
            public void Call(State state) { CallState(state); }
            public void Return() { ReturnFromState(); }
            public void Switch(Cashier cashier) { SwitchSession(cashier); }
        }

        /// <summary>
        /// Records login and logout calls in order, so a test can compare the exact sequence that
        /// cashier switches produced.
        /// </summary>
        private class SpoolerFake : IFSSpooler
        {
            public readonly List<string> Calls = new List<string>();
            public void LoginCashier(string loginData) { Calls.Add("in " + loginData); }
            public void LogoutCashier(string loginData) { Calls.Add("out " + loginData); }
        }

        // Runs the application's loop on this thread over the given events, then (stop) stops it.
        private static ApplicationImpl Run(State initial, bool stop, params string[] events)
        {
            // Replaces any session an earlier test left in the SessionManager singleton.
            SessionManager.Instance.ActiveSession = new Session(null);
            var app = new ApplicationImpl(ApplicationImpl.TrainingModeOnApplicationStart.ApplicationStartedInRegularMode);
            app.Initialize(initial, new DefaultSecurityExceptionHandler());
            ThreadManager.Instance.CreateAndStartThread(() => { });
            foreach (var e in events)
                EventQueue.Instance.PutEvent(new Event(e, null));
            // The stop call is queued after the events, and the tests expect every event to be
            // handled before the loop ends; for example, "C e3" is the last log entry in the first
            // test.
            if (stop)
                app.InvokeAsynch((Action)(() => ThreadManager.Instance.StopAllThreads(100)));
            // Runs on this thread, so Run returns only after the queued stop has ended the loop.
            app.MainLoop();
            return app;
        }

        [Fact]
        public void MainLoopDispatchesToTopStateAndChangesStates()
        {
            var modal = new TestState("B", log, (s, e) => { if (e.Message == "ret") s.Return(); });
            var next = new TestState("C", log);
            var first = new TestState("A", log, (s, e) =>
            {
                if (e.Message == "call") s.Call(modal);
                if (e.Message == "exit") s.Exit(next);
            });

            // Trace: e1 goes to A. The call event puts B over A, so e2 reaches B. The ret event
            // removes B, logging "deinit B" and then "back to A". The exit event replaces A with
            // C, which handles e3 and stays active.
            var app = Run(first, true, "e1", "call", "e2", "ret", "exit", "e3");

            Assert.Equal(new[] { "init A", "A e1", "A call", "init B", "B e2", "B ret", "deinit B", "back to A",
                "A exit", "deinit A", "init C", "C e3" }, log);
            Assert.Same(next, app.ActiveState);
        }

        [Fact]
        public void InvokeFromWorkerThreadReturnsResultOrException()
        {
            SessionManager.Instance.ActiveSession = new Session(null);
            var app = new ApplicationImpl(ApplicationImpl.TrainingModeOnApplicationStart.ApplicationStartedInRegularMode);
            app.Initialize(new TestState("A", log), new DefaultSecurityExceptionHandler());
            object result = null;
            Exception error = null;
            ThreadManager.Instance.CreateAndStartThread(() =>
            {
                // Invoke runs the delegate on the loop's thread and hands back its return value,
                // so the name read there is A's.
                result = app.Invoke(new BlockingInvokeWaitingPolicy(), (Func<string>)(() => app.ActiveState.Name + "@main"));
                try { app.Invoke(new BlockingInvokeWaitingPolicy(), (Action)(() => { throw new InvalidOperationException("boom"); })); }
                catch (Exception e) { error = e; }
                app.InvokeAsynch((Action)(() => ThreadManager.Instance.StopAllThreads(100)));
            });
            app.MainLoop();

            Assert.Equal("A@main", result);
            // The test expects an exception thrown inside the invoked delegate to reach the caller
            // wrapped in TargetInvocationException, with the original exception as InnerException.
            Assert.IsType<TargetInvocationException>(error);
            Assert.Equal("boom", error.InnerException.Message);
        }

        [Fact]
        public void CashierSwitchLogsInAndOutOfSpoolerAndResumesSession()
        {
            var file = Path.GetTempFileName();
            // Turns on PrintLoginOnCashierSwapInLockedState, the setting under which the test
            // expects a cashier swap to log the spooler out and in.
            File.WriteAllText(file, "<Config><Parameters><PrintLoginOnCashierSwapInLockedState>true</PrintLoginOnCashierSwapInLockedState></Parameters></Config>");
            Config.InitConfig(new XmlDocumentFileConfigSource(file));
            var spooler = new SpoolerFake();
            // The fake is stored under the device name FSSpooler, and the test then checks the
            // calls it receives.
            Devices.Devices.Instance["FSSpooler"] = spooler;
            Action<TestState, Event> login = (s, e) => s.Switch(new Cashier(e.Message, e.Message));
            // Every WorkingState the application creates is a W state that switches cashier on
            // each event, using the event text as both the cashier's id and name.
            StateFactory.Instance.Register("WorkingState", (form, args) => new TestState("W", log, login));
            Session janSession = null;

            // L handles the first Jan and records the session that this login made active. Anna
            // and the second Jan then go to W, and the second Jan is expected to resume that same
            // session.
            Run(new TestState("L", log, (s, e) => { login(s, e); janSession = SessionManager.Instance.ActiveSession; }), true, "Jan", "Anna", "Jan");

            // Each swap logs the previous cashier out before logging the next one in: Jan in, then
            // Jan out and Anna in, then Anna out and Jan in again.
            Assert.Equal(new[] { "in Jan", "out Jan", "in Anna", "out Anna", "in Jan" }, spooler.Calls);
            Assert.Same(janSession, SessionManager.Instance.ActiveSession);
            Assert.Contains("resumed W", log);
        }

        [Fact]
        public void ConsoleProgramNotifiesTheLauncherShowsTheErrorScreenAndExitsWithTheRestartCode()
        {
            // The program is started from the folder that this test assembly was loaded from.
            string bin = Path.GetDirectoryName(typeof(ApplicationTests).Assembly.Location), output = Path.GetTempFileName();
            // Port 0 lets the system choose a free port, and that port number is passed to the
            // program as its first argument.
            var launcher = new TcpListener(IPAddress.Loopback, 0);
            launcher.Start();
            // Output to a file: the emergency kill's shell would hold a pipe open for its 35 seconds.
            var program = Process.Start(new ProcessStartInfo("sh", $"-c 'exec mono \"{bin}/CashRegisterWin.exe\" {((IPEndPoint)launcher.LocalEndpoint).Port} >\"{output}\" 2>/dev/null'") { UseShellExecute = false, RedirectStandardInput = true });
            program.StandardInput.Write("login jk Jan\nfail jam\nok\n");
            // Closing standard input gives the program end of input after the three commands.
            program.StandardInput.Close();
            // Because exec makes mono replace the shell, the process waited on here, and its exit
            // code, are the program's own.
            Assert.True(program.WaitForExit(30000));
            // Pending is true when a connection is waiting to be accepted, which is how the test
            // sees that the program contacted the launcher; nothing ever accepts it.
            Assert.True(launcher.Pending());
            launcher.Stop();
            // The test treats 2 as the restart code the program exits with after the failure
            // command.
            Assert.Equal(2, program.ExitCode);
            Assert.Contains("[ResTerminalErrorForm] ProgramTermination: jam", File.ReadAllText(output));
        }
    }
}
