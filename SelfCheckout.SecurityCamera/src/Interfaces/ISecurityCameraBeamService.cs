/*
 * Declares a beam-event channel that both publishes and receives SecurityCameraBeamEvent values.
 */
using System;
using SelfCheckout.SecurityCamera.Events;

namespace SelfCheckout.SecurityCamera.Interfaces
{
    internal interface ISecurityCameraBeamService : IObservable<SecurityCameraBeamEvent>, IObserver<SecurityCameraBeamEvent>
    {
    }
}
