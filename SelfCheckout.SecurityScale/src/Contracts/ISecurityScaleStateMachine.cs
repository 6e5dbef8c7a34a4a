/*
 * State machine contract that exposes its current state and fires a trigger with the shared
 * context and an optional event. Subscribers can observe it.
 */
namespace SelfCheckout.SecurityScale.Contracts
{
    using System;

    using SelfCheckout.SecurityScale.Contracts.Entities;

    public interface ISecurityScaleStateMachine : IObservable<ISecurityScaleStateMachine>
    {
        ISecurityScaleState CurrentState { get; }

        void Fire(SecurityScaleContext context, SecurityScaleStateTrigger trigger, SecurityScaleEvent @event = null);
    }
}
