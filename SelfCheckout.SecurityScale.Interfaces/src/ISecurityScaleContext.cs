/*
 * Context handed to each scale state. It exposes the live scale weight, the current security
 * level, the transaction view and signalers that can be disposed. States request transitions
 * through Fire, which can carry an event, and report results through the event-history and
 * statistics methods. Observers can subscribe to context changes, to scale events and to
 * status-builder actions.
 */
using System;
using System.Collections.Generic;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Controllers.Entities;
using SelfCheckout.SecurityScale.Interfaces.Events;


namespace SelfCheckout.SecurityScale.Interfaces
{
	public interface ISecurityScaleContext : IObservable<ISecurityScaleContext>, IObservable<SecurityScaleEvent>, IObservable<Action<IScoStatusBuilder>>
	{
		int ScaleRealWeight { get; }

		SecurityLevel CurrentSecurityLevel { get; set; }
		bool AbandonedAddItem { get; set; }
		ISecurityScaleTransactionView Transaction { get; }

		IDisposable ScoStateTaskCompletionSignaler { get; set; }
		IDisposable ScoStateRemoveTaskCompletionSignaler { get; set; }
		IDisposable ScoStateAddTaskCompletionSignaler { get; set; }

		/// <summary>
		/// The event defaults to null, so a trigger can be fired without one.
		/// </summary>
		void Fire(SecurityScaleStateTrigger trigger, SecurityScaleEvent @event = null);
		void FireOnUnexpectedError(IEnumerable<OperationResult.OperationError> errors);
		void SignalWeightReconciled();
		void UpdateEventHistory(SecurityScaleEvent @event);
		void UpdateWeightStatistics();
		/// <summary>
		/// This overload takes an explicit real weight, while the other has no argument.
		/// </summary>
		void UpdateWeightStatistics(int realWeight);
	}
}
