/*
 * Runs the given action whenever Dispose is called, once per call.
 */
using System;

namespace SelfCheckout.Engine.Utils
{
	public class RunOnDispose : IDisposable
	{
		private readonly Action _onDisposeAction;
		public RunOnDispose(Action onDisposeAction)
		{
			_onDisposeAction = onDisposeAction;
		}

		public void Dispose()
		{
			_onDisposeAction();
		}
	}
}
