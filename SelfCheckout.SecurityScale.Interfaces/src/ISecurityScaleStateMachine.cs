/*
 * Scale state machine: it holds the current state, fires triggers against a context with an
 * optional event, and can be observed for changes.
 */
using System;
using SelfCheckout.SecurityScale.Interfaces.Events;


namespace SelfCheckout.SecurityScale.Interfaces
{
  public interface ISecurityScaleStateMachine : IObservable<ISecurityScaleStateMachine>
  {
    ISecurityScaleState CurrentState { get; }


    void Fire(ISecurityScaleContext context, SecurityScaleStateTrigger trigger, SecurityScaleEvent @event = null);
  }
}
