/*
 * Polls the detection server on a background thread and turns each answer into a customer in-sight
 * or out-of-sight event for subscribers. The constructor starts the loop at once. Each pass sleeps
 * for the configured interval, then sends a request only if the register has a non-empty number
 * and someone is subscribed, so nothing is sent before the first Subscribe. Events are pushed
 * synchronously on the polling thread, one per answered request, and repeats are not suppressed.
 */
using System;
using System.Threading;
using System.Reactive.Subjects;
using Core.Multithreading;
using Core.Tools;
using SelfCheckout.CashRegister;
using SelfCheckout.SecurityCamera.Events;
using SelfCheckout.SecurityCamera.Interfaces;

namespace SelfCheckout.SecurityCamera
{
	internal class CustomerDetectionService : ICustomerDetectionService
	{
		private readonly Subject<SecurityCameraEvent> securityCameraEventStream = new Subject<SecurityCameraEvent>();
		private readonly ICustomerDetectionRestService customerDetectionRestService;
		private readonly LorleRelRegisterStateProvider cashRegisterStateProvider;
		private readonly int millisecondsBetweenRequests;

		public CustomerDetectionService(LorleRelRegisterStateProvider cashRegisterStateProvider, string serverUri, int millisecondsBetweenRequests)
		{
			this.millisecondsBetweenRequests = millisecondsBetweenRequests;

			customerDetectionRestService = new CustomerDetectionRestService(serverUri);
			this.cashRegisterStateProvider = cashRegisterStateProvider;

			ThreadManager.Instance.CreateAndStartThread(ExecuteRequestLoop);
		}

		private void ExecuteRequestLoop()
		{
			// Only ThreadAbortException is caught. Any other exception thrown during a pass leaves
			// the method and ends polling.
			try
			{
				while (ThreadManager.Instance.IsRunning)
				{
					Thread.Sleep(millisecondsBetweenRequests);

					// Failed requests come back as a default response with IsDetected false, so a
					// server outage produces out-of-sight events rather than silence.
					if (!string.IsNullOrEmpty(cashRegisterStateProvider.Identity?.CashRegisterNumber) && securityCameraEventStream.HasObservers)
					{
						Log.Instance.LogDebug("Customer Detection: Send request");

                        var customerDetectionRequest = new CustomerDetectionRequest()
						{
							CashRegisterNumber = cashRegisterStateProvider.Identity?.CashRegisterNumber
						};

						var customerDetectionResponse = customerDetectionRestService.RequestCustomerDetection(customerDetectionRequest);
                        // IsDetected is a bool, so this condition holds only when the response
                        // object itself is null.
                        if (customerDetectionResponse?.IsDetected == null)
						{
						    Log.Instance.LogDebug("Customer Detection: no response");
						} else {
						    Log.Instance.LogDebug($"Customer Detection response: {customerDetectionResponse.IsDetected}");

						    if (customerDetectionResponse.IsDetected)
						    {
						        securityCameraEventStream.OnNext(new SecurityCameraCustomerInSightEvent());
						    }
						    else
						    {
						        securityCameraEventStream.OnNext(new SecurityCameraCustomerOutOfSightEvent());
						    }
						}						
					}
				}			
			}
			catch (ThreadAbortException)
			{
			}
		}

		public IDisposable Subscribe(IObserver<SecurityCameraEvent> observer)
		{
			return securityCameraEventStream.Subscribe(observer);
		}
	}
}
