/*
 * Aggregator that is both an observer and an observable of camera events and takes a list of
 * camera detection services to register.
 */
using System;
using System.Collections.Generic;
using SelfCheckout.SecurityCamera.Events;

namespace SelfCheckout.SecurityCamera.Interfaces
{
    internal interface ISecurityCameraServiceAggregator : IObservable<SecurityCameraEvent>, IObserver<SecurityCameraEvent>
    {
        void RegisterSecurityCameras(IList<ICustomerDetectionService> cameraServices);
    }
}
