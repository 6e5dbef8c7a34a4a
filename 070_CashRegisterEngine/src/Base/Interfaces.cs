using System.Threading;
using Core.AccessRights;
using Core.Multithreading;

namespace CashRegister.Engine.Base
{
	public interface IApplicationWorkingModeProvider
	{
		bool IsSco { get; }
	}

	/// <summary>
	/// How a thread calling Application.Invoke waits until the main loop has run its delegate.
	/// </summary>
	public interface IInvokeWaitingPolicy
	{
		void WaitForEndOfExecution();

		void NotifyEndOfExecution();
	}

	public interface ISecurityExceptionHandler
	{
		void HandleSecurityException(SecurityException exception);
	}

	/// <summary>
	/// Blocks the caller until the delegate has run, or until the application closes.
	/// </summary>
	public class BlockingInvokeWaitingPolicy : IInvokeWaitingPolicy
	{
		private readonly ManualResetEvent executed = new ManualResetEvent(false);

		public void WaitForEndOfExecution()
		{
			ThreadManagerWaitHandleHelper.WaitForSignal(executed);
		}

		public void NotifyEndOfExecution()
		{
			executed.Set();
		}
	}
}
