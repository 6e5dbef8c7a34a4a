/*
 * Adapts a delegate to IObserver so WeighingControllerState can route error-free weight readings
 * to a state's HandleWeightChange; stream errors and completion are ignored.
 */
using System;
using SelfCheckout.SecurityScale.UniversalController.Entities;

namespace SelfCheckout.SecurityScale.UniversalController
{
	internal class WeightChangedObserver: IObserver<WeightChangedEventArgs>
	{
		private readonly Action<WeightChangedEventArgs> handleWeightChange;

		public WeightChangedObserver(Action<WeightChangedEventArgs> handleWeightChange)
		{
			this.handleWeightChange = handleWeightChange;
		}

		public void OnNext(WeightChangedEventArgs value)
		{
			handleWeightChange(value);
		}

		public void OnError(Exception error)
		{
		}

		public void OnCompleted()
		{
		}
	}
}
