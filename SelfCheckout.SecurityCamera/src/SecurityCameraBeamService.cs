/*
 * Merges several beam event sources into one stream. The service subscribes itself to every
 * handler except itself and republishes their events to its own subscribers. Errors and completion
 * from sources are ignored, so no source can end the shared stream.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Subjects;
using SelfCheckout.SecurityCamera.Events;
using SelfCheckout.SecurityCamera.Interfaces;

namespace SelfCheckout.SecurityCamera
{
	internal class SecurityCameraBeamService : ISecurityCameraBeamService
	{
		private readonly Subject<SecurityCameraBeamEvent> stream = new Subject<SecurityCameraBeamEvent>();

		public SecurityCameraBeamService(IEnumerable<IObservable<SecurityCameraBeamEvent>> handlers)
		{
			foreach (var handler in handlers)
			{
				if(!ReferenceEquals(handler, this))
					handler.Subscribe(this);
			}
		}

		public void OnNext(SecurityCameraBeamEvent value)
		{
			if (stream.HasObservers)
				stream.OnNext(value);
		}

		public void OnError(Exception error)
		{

		}

		public void OnCompleted()
		{

		}

		public IDisposable Subscribe(IObserver<SecurityCameraBeamEvent> observer)
		{
			return stream.Subscribe(observer);
		}
	}
}
