/*
 * Adapts a delegate to IObserver so WeighingControllerState can subscribe a state's
 * HandleScaleError to the monitor's error stream; OnError and OnCompleted do nothing, so a failing
 * or finished stream reaches no handler.
 */
using System;
using SelfCheckout.SecurityScale.UniversalController.Entities;

namespace SelfCheckout.SecurityScale.UniversalController
{
	internal class ScaleErrorObserver: IObserver<ScaleErrorEventArgs>
	{
		private readonly Action<ScaleErrorEventArgs> handleScaleError;

		public ScaleErrorObserver(Action<ScaleErrorEventArgs> handleScaleError)
		{
			this.handleScaleError = handleScaleError;
		}

		public void OnNext(ScaleErrorEventArgs value)
		{
			handleScaleError(value);
		}

		public void OnError(Exception error)
		{
		}

		public void OnCompleted()
		{
		}
	}
}
