/*
 * Asks the customer whether they want an invoice and, on yes, converts the current receipt,
 * opening a transaction first when none exists.
 */
using System;
using log4net;
using SelfCheckout.CashRegister;
using SelfCheckout.CashRegister.Messages;
using SelfCheckout.CashRegister.Requests;
using SelfCheckout.Engine.Events;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Events;

namespace SelfCheckout.Engine.EventHandlers
{
    internal class TransformReceiptEventHandler : IEventHandler
    {
        private readonly LorleRelRegisterService cashRegisterService;
        private readonly IModalDialogService dialogService;
        private static readonly ILog log = LogManager.GetLogger(typeof(TransformReceiptEventHandler));

        public TransformReceiptEventHandler(LorleRelRegisterService cashRegisterService,IModalDialogService dialogService)
        {
            this.cashRegisterService = cashRegisterService;
            this.dialogService = dialogService;
        }

        /// <summary>
        /// Because Handle is async void, the caller gets control back at the first await, before
        /// the customer answers, and cannot observe exceptions thrown after that point.
        /// </summary>
        public async void Handle(IEvent eventToHandle, Action setBusyAction, Action setIdleAction)
        {
            var result = await this.dialogService.ConfirmMessage(MessageText.Resource("label.doYouWantInvoice"),
                Recipient.Customer, ConfirmType.YesNo);

            // Returning here skips the busy state, so a refusal leaves busy and idle untouched.
            if (result == ConfirmResult.No)
            {
                return;
            }

            setBusyAction();

            try
            {
                // When no receipt exists, a transaction is opened first, so that the transform request
                // is sent after a transaction has been opened.
                if (cashRegisterService.Receipt == null)
                {
                    this.cashRegisterService.OpenTransaction(new OpenTransactionRequest());
                }

                this.cashRegisterService.TransformToInvoice(new TransformToInvoiceRequest());
            }
            catch (Exception ex)
            {
                log.Error("Transforming the receipt to an invoice failed.", ex);
            }
            finally
            {
                setIdleAction();
            }
        }

        public Type EventType => typeof(TransformToInvoiceEvent);
    }
}
