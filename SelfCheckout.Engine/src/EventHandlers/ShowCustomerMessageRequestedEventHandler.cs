/*
 * Shows the customer the message the cash register sent (POST /showBannerInfo) on the message
 * screen. Handle returns at once; the screen stays until the customer closes it.
 */
using System;
using SelfCheckout.CashRegister.Messages;
using SelfCheckout.Engine.Events;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Events;

namespace SelfCheckout.Engine.EventHandlers
{
    internal class ShowCustomerMessageRequestedEventHandler : IEventHandler
    {
        private readonly IModalDialogService dialogService;

        public ShowCustomerMessageRequestedEventHandler(IModalDialogService dialogService)
        {
            this.dialogService = dialogService;
        }

        public void Handle(IEvent eventToHandle, Action setBusyAction, Action setIdleAction)
        {
            dialogService.ShowInformation(MessageText.Literal(((ShowCustomerMessageRequestedEvent)eventToHandle).Message), Recipient.Customer);
        }

        public Type EventType => typeof(ShowCustomerMessageRequestedEvent);
    }
}
