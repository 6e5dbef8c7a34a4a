/*
 * Stands in for a scanner that reads no codes and only publishes its enabled state. Enable and
 * Disable push true or false to a BehaviorSubject.
 */
using System;
using CashRegister.Base.Interfaces;
using Core.Configuration;
using SelfCheckout.Devices.Interfaces;
using System.Reactive.Subjects;

namespace SelfCheckout.DeveloperConsole.Devices
{
	class DummyBarCodeScanner : IObservable<bool>, IBarCodeScanner
	{
		public void Dispose()
		{
		}

		public void Init(Node node)
		{
		}

		public bool SupportsEnablingAndDisabling { get { return true; } }

		public void Enable()
		{
			enabledSubject.OnNext(true);
		}

		public void Disable()
		{
			enabledSubject.OnNext(false);
		}

		public IDisposable Subscribe(IObserver<bool> observer)
		{
			return enabledSubject.Subscribe(observer);
		}

		/// <summary>
		/// Starts false; each new subscriber first receives the current state.
		/// </summary>
		private readonly BehaviorSubject<bool> enabledSubject = new BehaviorSubject<bool>(false);
	}
}
