/*
 * Active beam state driven by the camera beam service: the constructor subscribes the
 * discriminator itself, and each beam event copies its Active flag into IsInStateValue, so the
 * base class sees the latest on or off state.
 */
using System;
using SelfCheckout.Engine.AttendantNotification;
using SelfCheckout.SecurityCamera.Events;
using SelfCheckout.SecurityCamera.Interfaces;

namespace SelfCheckout.SecurityCamera.BeamDiscriminators
{
    internal class CustomerOutOfSightStateDiscriminator :
        ActiveBeamStateDiscriminator,
        IObserver<SecurityCameraBeamEvent>
    {
        public CustomerOutOfSightStateDiscriminator(
            string discriminatorName,
            int discriminatorPriority,
            string lightPattern,
            BeamManager beamManager,
            ISecurityCameraBeamService securityCameraBeamService)
        : base(discriminatorName, discriminatorPriority, lightPattern, beamManager)
        {
            securityCameraBeamService.Subscribe(this);
        }

        public void OnNext(SecurityCameraBeamEvent value)
        {
            IsInStateValue = value.Active;
        }

        /// <summary>
        /// Errors and completion from the beam service are ignored, so the last received state
        /// stays in place.
        /// </summary>
        public void OnError(Exception error)
        {
        }

        public void OnCompleted()
        {
        }
    }
}
