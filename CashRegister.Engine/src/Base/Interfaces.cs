using System.Threading;
using Core.AccessRights;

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
	/// Blocks the caller until the delegate has run.
	/// </summary>
	public class BlockingInvokeWaitingPolicy : IInvokeWaitingPolicy
	{
		private readonly ManualResetEvent executed = new ManualResetEvent(false);

		public void WaitForEndOfExecution()
		{
			executed.WaitOne();
		}

		public void NotifyEndOfExecution()
		{
			executed.Set();
		}
	}
}
