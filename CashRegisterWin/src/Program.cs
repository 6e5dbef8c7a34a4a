/*
 * Sets up console logging, an optional bootstrap notice, configuration, exception handlers and
 * devices, then runs the application's main loop on the calling thread. A second thread turns
 * console lines into events. The two threads share the application object: queries go through
 * Invoke, events go through the event queue, and the stop request at the end of input is posted
 * with InvokeAsynch. Main returns the application's ReturnCode once MainLoop comes back.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using CashRegister.Application;
using CashRegister.Engine.Base;
using CashRegister.Engine.Devices;
using CashRegister.Engine.Events;
using CashRegister.Engine.Helpers;
using CashRegister.Engine.States;
using CashRegisterWin.StandIn;
using Core.Configuration;
using Core.Configuration.Memory;
using Core.Multithreading;
using Core.Tools;

[assembly: InternalsVisibleTo("CashRegister.Engine.Tests")]

namespace CashRegister
{
	/// <summary>
	/// Starts the CashRegisterWin application: CashRegisterWin.exe [bootstrap port]. The settings come
	/// from Config.xml beside the program; each console line is an event (message, then data).
	/// </summary>
	static class Program
	{
		static int Main(string[] args)
		{
			((LoggersComposite)Log.Instance).AddLogger(new ConsoleLogger());
			NetFrameworkFeatureChecker.LogDetectedFeatures();
			Log.Instance.LogInfo("OS: {0}", WindowsVersionHelper.GetWindowsName());
			// int.Parse throws on a first argument that is not a number, and this happens before
			// any configuration is read.
			if (args.Length > 0)
				BootstrapNotifier.Notify(int.Parse(args[0]));
			// Config.xml is resolved against the program's own directory, whatever the current
			// directory is.
			Config.InitConfig(new XmlDocumentFileConfigSource(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config.xml")));

			var terminationHandler = new ProgramTerminationExceptionHandler();
			// The general Exception entry leads to restart handling; the separate
			// OutOfMemoryException entry leads to termination.
			ExceptionHandlersManager.Instance.Register(typeof(Exception), terminationHandler.OnProgramRestartException);
			ExceptionHandlersManager.Instance.Register(typeof(OutOfMemoryException), terminationHandler.OnProgramTerminationException);
			Devices.Instance["FSSpooler"] = new FiscalSpoolerStandIn();
			ConsoleStates.Register();

			var application = new ApplicationImpl(ApplicationImpl.TrainingModeOnApplicationStart.ApplicationStartedInRegularMode);
			EmergencyKill.Init();
			// The application starts in the state that StateFactory makes for the name
			// LockedState.
			application.Initialize(StateFactory.Instance.Create("LockedState"), new DefaultSecurityExceptionHandler());
			// The reader thread starts only after Initialize. MainLoop then runs on this thread,
			// and ReturnCode is read once it returns.
			ThreadManager.Instance.CreateAndStartThread(() => ReadEvents(application), null, "console input");
			application.MainLoop();
			return (int)application.ReturnCode;
		}

		/// <summary>
		/// Puts each console line into the event queue; "state" asks the main loop for its state
		/// through Invoke instead. At the end of the input the main loop stops the application.
		/// </summary>
		private static void ReadEvents(ApplicationImpl application)
		{
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				// The line is split at the first space into at most two parts: "sale 12 34" gives
				// event "sale" with data "12 34", and an empty line gives one empty word, so it
				// puts an event with an empty name and null data.
				var words = line.Trim().Split(new[] { ' ' }, 2);
				if (words[0] == "state")
					Console.WriteLine("state: {0}", application.Invoke(new BlockingInvokeWaitingPolicy(), (Func<string>)(() => application.ActiveState.Name)));
				else
					EventQueue.Instance.PutEvent(new Event(words[0], words.Length > 1 ? words[1] : null));
			}
			// The stop is queued to run on the main loop's side, and this thread then ends.
			application.InvokeAsynch((Action)(() => ThreadManager.Instance.StopAllThreads(100)));
		}

		private class ConsoleLogger : ILogger
		{
			/// <summary>
			/// Debug messages are dropped, and every other level goes to standard error, which
			/// leaves standard output for the state answers.
			/// </summary>
			public void LogDebug(string format, params object[] args) { }
			public void LogInfo(string format, params object[] args) { Write("Info", format, args); }
			public void LogWarning(string format, params object[] args) { Write("Warning", format, args); }
			public void LogError(string format, params object[] args) { Write("Error", format, args); }
			public void LogCriticalError(string format, params object[] args) { Write("Critical", format, args); }

			private static void Write(string kind, string format, object[] args)
			{
				// With no arguments the format is printed as it is, so braces are not read as
				// placeholders: LogInfo("a {b}") prints "Info: a {b}".
				Console.Error.WriteLine(kind + ": " + (args.Length == 0 ? format : string.Format(format, args)));
			}
		}
	}
}
