/*
 * Handles TransformReceiptNipEvent by converting the current receipt into a standard receipt with
 * NIP on the cash register. It marks the app busy, opens a transaction first if there is no
 * receipt yet, and then requests the transformation. It then releases whoever is blocked on the
 * event and marks the app idle again. Events of any other type are ignored.
 */
using System;
using SelfCheckout.CashRegister;
using SelfCheckout.CashRegister.Requests;
using SelfCheckout.Engine.Events;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Events;

namespace SelfCheckout.Engine.EventHandlers
{
    public class TransformReceiptNipEventHandler : IEventHandler
    {
        private readonly LorleRelRegisterService cashRegisterService;

        public TransformReceiptNipEventHandler(LorleRelRegisterService cashRegisterService)
        {
            this.cashRegisterService = cashRegisterService;
        }

        public void Handle(IEvent eventToHandle, Action setBusyAction, Action setIdleAction)
        {
            TransformReceiptNipEvent transformReceiptNipEvent;
            if ((transformReceiptNipEvent = eventToHandle as TransformReceiptNipEvent) != null)
            {
                setBusyAction.Invoke();

                try
                {
                    // The transformation needs a receipt to act on, so an empty state gets a new
                    // transaction before the request.
                    if (cashRegisterService.Receipt == null)
                    {
                        cashRegisterService.OpenTransaction(new OpenTransactionRequest());
                    }

                    cashRegisterService.TransformToStandardReceiptWithNip(new TransformToStandardReceiptWithNipRequest());
                }
                finally
                {
                    // Released only after the transformation call returns (or throws), so the waiter
                    // resumes with the receipt already changed and is not left waiting on a failure.
                    transformReceiptNipEvent.StopAwaiting();
                    setIdleAction.Invoke();
                }
            }
        }

        /// <summary>
        /// Reports the one event type this handler acts on.
        /// </summary>
        public Type EventType
        {
            get { return typeof(TransformReceiptNipEvent); }
        }
    }
}
