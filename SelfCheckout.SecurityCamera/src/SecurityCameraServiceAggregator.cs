/*
 * Merges events from all registered detection services into one stream and subscribes to those
 * services lazily. Each Subscribe adds the observer to the subject and returns a wrapper. The
 * wrapper's Dispose removes the observer and then rechecks, so service subscriptions are held only
 * while at least one observer is listening.
 */
using Core.Types;
using SelfCheckout.SecurityCamera.Events;
using SelfCheckout.SecurityCamera.Interfaces;
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Subjects;

namespace SelfCheckout.SecurityCamera
{
	internal class SecurityCameraServiceAggregator : ISecurityCameraServiceAggregator, IObservable<SecurityCameraEvent>, IObserver<SecurityCameraEvent>
	{
		private IList<ICustomerDetectionService> services = new List<ICustomerDetectionService>();
		private readonly IList<IDisposable> servicesSubscriptions = new List<IDisposable>();
		private readonly Subject<SecurityCameraEvent> stream = new Subject<SecurityCameraEvent>();

		/// <summary>
		/// This should run before anyone subscribes, because ManageSubscriptions only attaches to
		/// the list held at that moment.
		/// </summary>
		public void RegisterSecurityCameras([NotNull] IList<ICustomerDetectionService> cameraServices)
		{
			this.services = cameraServices;
		}

		public void ManageSubscriptions()
		{
			// Subscribes to every service when observers exist and no subscriptions are held.
			// Releases all of them once the last observer has gone. In any other state it does
			// nothing.
			if (servicesSubscriptions.Count == 0)
			{
				if (stream.HasObservers)
				{
					foreach (var service in services)
					{
						servicesSubscriptions.Add(service.Subscribe(this));
					}
				}
			}
			else
			{
				if (stream.HasObservers == false)
				{
					foreach (var subscription in servicesSubscriptions)
					{
						subscription.Dispose();
					}
					servicesSubscriptions.Clear();
				}
			}
		}

		public IDisposable Subscribe(IObserver<SecurityCameraEvent> observer)
		{
			var decoratedSubscription = stream.Subscribe(observer);
			var countingDisposable = new CountingDisposable(this, decoratedSubscription);
			ManageSubscriptions();

			return countingDisposable;
		}

		private class CountingDisposable : IDisposable
		{
			private readonly SecurityCameraServiceAggregator aggregator;
			private readonly IDisposable decorated;

			public CountingDisposable(SecurityCameraServiceAggregator aggregator, IDisposable decorated)
			{
				this.decorated = decorated;
				this.aggregator = aggregator;
			}

			public void Dispose()
			{
				decorated.Dispose();
				aggregator.ManageSubscriptions();
			}
		}

		public void OnNext(SecurityCameraEvent value)
		{
			// Events that arrive while no observer is listening are dropped.
			if (stream.HasObservers)
			{
				stream.OnNext(value);
			}
		}

		public void OnError(Exception error)
		{
		}

		public void OnCompleted()
		{
		}
	}
}
