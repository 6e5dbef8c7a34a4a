/*
 * Turns checkout state transitions into open and close transaction events and forwards alert
 * changes, all through SelfCheckoutEventsHandler. Processing state changes are combined with the
 * latest cash register service value. The receipt is remembered unless the trigger closes the
 * transaction, so the close event reports the receipt seen before closing. DistinctUntilChanged on
 * the trigger type gives one event per trigger change, even when register updates repeat it.
 */
using System;
using System.Reactive.Linq;
using SelfCheckout.CashRegister;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Engine.Events;
using SelfCheckout.Engine.Interfaces.Alerts;
using SelfCheckout.Engine.Services.Interfaces;

namespace SelfCheckout.Engine.Services
{
    public class SelfCheckoutEventsLogService
    {
        /// <summary>
        /// Static, so shared by every instance of this service.
        /// </summary>
        private static Receipt lastReceipt;
        public SelfCheckoutEventsLogService(IObservable<ScoStateChange> scoStateService, IObservable<LorleRelRegisterService> cashRegisterService, IAlertService alertService)
        {
            scoStateService
                .Where(ch => ch is ScoStateProcessing)
                .CombineLatest(cashRegisterService, (scoStateChange, cashRegisterServiceChange) =>
                {
                    if ( !((ScoStateProcessing)scoStateChange).TransitionTrigger.IsTransactionClosedTrigger() )
                    {
                        if (cashRegisterServiceChange.Receipt != null)
                        {
                            lastReceipt = cashRegisterServiceChange.Receipt;
                        }
                    }
                    return ((ScoStateProcessing) scoStateChange).TransitionTrigger.Type;
                })
                .DistinctUntilChanged()
                .Subscribe(ch =>
                {
                    switch (ch)
                    {
                        case ScoStateTransitionTriggerType.TransactionOpened:
                            SelfCheckoutEventsHandler.HandleEvent(new OpenTransactionEvent());
                            break;

                        case ScoStateTransitionTriggerType.TransactionOpenedWithNonEmptyReceipt:
                            SelfCheckoutEventsHandler.HandleEvent(new OpenTransactionEvent());
                            break;

                        case ScoStateTransitionTriggerType.TransactionClosed:
                            // Null if no receipt was seen since the last close, in which case no
                            // close event is written; clearing it prevents a second close event
                            // for the same receipt.
                            if (lastReceipt != null)
                            {
                                SelfCheckoutEventsHandler.HandleEvent(new CloseTransactionEvent(lastReceipt.NativePaymentTotalValue, lastReceipt.Positions.Count));
                                lastReceipt = null;
                            }
                            break;
                    }
                });

            alertService.Subscribe(SelfCheckoutEventsHandler.HandleEvent);

        }
    }
}
