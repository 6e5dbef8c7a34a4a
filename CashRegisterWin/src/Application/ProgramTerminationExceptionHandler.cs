using System;
using Core.Multithreading;
using Core.Tools;
using CashRegister.Engine.Helpers;
using CashRegister.Engine.States;

namespace CashRegister.Application
{
	/// <summary>
	/// Obsługa krytycznych błędów
	/// </summary>
	class ProgramTerminationExceptionHandler
	{
		/// <summary>
		/// Metoda wywoływana przy krytycznym błędzie polegającym na zamknięciu aplikacji.
		/// </summary>
		/// <param name="sender">Obiekt resgistracji</param>
		/// <param name="stateProxy">Proxy stanu aktualnego</param>
		/// <param name="ex">Wyjątek wywołany w stanie aktualnym</param>
		/// <param name="rethrow">Parametr zwracany</param>
		/// <param name="handled">Obsłużona</param>
		public void OnProgramTerminationException(Engine.Base.BaseApplication sender, IStateProxy stateProxy, Exception ex, ref bool rethrow, ref bool handled)
		{
			// Logs the exception plus the parsed details before the error screen is shown, so the
			// log is written even if the screen fails.
			Log.Instance.LogError(ex + CustomExceptionParser.ParseException(ex));
			// The screen is called modally and runs its own nested loop until it returns.
			sender.CallState("ModalErrorState", "ResTerminalErrorForm", new object[] { "ProgramTermination", ex.Message });

			handled = true;
			// Marked handled but still rethrown, so the main loop ends and the program terminates.
			rethrow = true;
		}

		/// <summary>
		/// Metoda wywoływana przy krytycznym błędzie polegającym na restartowaniu aplikacji.
		/// </summary>
		/// <param name="sender">Obiekt resgistracji</param>
		/// <param name="stateProxy">Proxy stanu aktualnego</param>
		/// <param name="ex">Wyjątek wywołany w stanie aktualnym</param>
		/// <param name="rethrow">Parametr zwracany</param>
		/// <param name="handled">Obsłużona</param>
		public void OnProgramRestartException(Engine.Base.BaseApplication sender, IStateProxy stateProxy, Exception ex, ref bool rethrow, ref bool handled)
		{
			Log.Instance.LogError(ex + CustomExceptionParser.ParseException(ex));
			sender.CallState("ModalErrorState", "ResTerminalErrorForm", new object[] { "ProgramTermination", ex.Message });
			// The restart code is set before the threads stop, so the shutdown path, including the
			// Unix emergency kill, sees ApplicationRestart.
			Engine.Base.Application.Instance.ReturnCode = Engine.Base.BaseApplication.ReturnCodes.ApplicationRestart;
			// Stops worker threads with a timeout of 100; the main loop stops once ThreadManager
			// reports it is no longer running.
			ThreadManager.Instance.StopAllThreads(100);

			handled = true;
			// Not rethrown: the loop exits through the thread stop instead of through the
			// exception.
			rethrow = false;
		}
	}
}
