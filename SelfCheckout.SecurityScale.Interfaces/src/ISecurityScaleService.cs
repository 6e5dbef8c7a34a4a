/*
 * Public face of the security scale. Callers signal transaction steps, item additions and
 * removals, and customer-bag decisions, confirm or tare weights, and read the current weights.
 * Observers receive the service itself, status-builder actions and scale events. EventHistory and
 * IsPendingTransaction expose the transaction state.
 */
using System;
using System.Collections.Generic;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Entities;
using SelfCheckout.SecurityScale.Interfaces.Events;


namespace SelfCheckout.SecurityScale.Interfaces
{
	public interface ISecurityScaleService :
    IObservable<ISecurityScaleService>,
    IObservable<Action<IScoStatusBuilder>>,
    IObservable<SecurityScaleEvent>
	{
		bool LastTransactionFinishedSmoothly { get; }
		int ScaleRealWeight { get; }
		int CustomerOwnBagWeight { get; }
		IEnumerable<SecurityScaleEvent> EventHistory { get; }
		bool IsPendingTransaction { get; }

		/// <summary>
		/// This probes for a change on demand, in contrast with the signal methods, which report
		/// sales actions.
		/// </summary>
		void ProbeForWeightChange();
		void SignalItemAdd(SignalItemAddRequest @event);
		void SignalAbandonItemAdd(SignalItemAddRequest @event);
		void SignalItemRemoval(SignalItemRemovalRequest request);
		void SignalNewTransaction();
		void SignalNewTransactionWithInitialBasket();
		void SignalCustomerOwnBag();
		void ConfirmCustomerOwnBag();
		void RejectCustomerOwnBag();
		void ConfirmWeight();
		void Tare();
		void QuickTare();
		/// <summary>
		/// This returns the weight directly, while ReadCurrentWeight returns nothing.
		/// </summary>
		int GetCurrentWeight();
		int GetCurrentBagScaleWeight();
		void ReadCurrentWeight();
    void ResetScale();
  }
}
