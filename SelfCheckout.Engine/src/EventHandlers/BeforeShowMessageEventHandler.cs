/*
 * Decides whether a cash-register message shown during payment is taken over by the till's own
 * payment error screen. Every path completes the event's Awaiter with true, so whoever waits on it
 * is released whether or not this handler takes the message. Only a customer message that arrives
 * while a payment is being handled, is not the payment-selected list and was not already handled
 * gets the custom screen; every other message passes through unchanged.
 */
using System;
using log4net;
using SelfCheckout.CashRegister;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.CashRegister.Messages;
using SelfCheckout.Engine.Events;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Events;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.Utils;
using SelfCheckout.Engine.ViewModels;

namespace SelfCheckout.Engine.EventHandlers
{
    internal class BeforeShowMessageEventHandler : IEventHandler
    {
        private readonly INavigationService navigationService;
        private readonly IPaymentService paymentService;
        private readonly ILog logger = LogManager.GetLogger(typeof(BeforeShowMessageEventHandler));
        private readonly Func<PaymentErrorViewModel> paymentErrorViewModelFunc;

        public BeforeShowMessageEventHandler(IPaymentService paymentService, INavigationService navigationService, Func<PaymentErrorViewModel> paymentErrorViewModelFunc)
        {
            this.navigationService = navigationService;
            this.paymentService = paymentService;
            this.paymentErrorViewModelFunc = paymentErrorViewModelFunc;
        }

        public void Handle(IEvent eventToHandle, Action setBusyAction, Action setIdleAction)
        {
            var showMessageEvent = (BeforeShowMessageEvent) eventToHandle;
            
            if (!paymentService.HandlingPayment)
            {
                showMessageEvent.Awaiter.SetResult(true);
                return;
            }

            if (showMessageEvent.Message.List == BasicList.PaymentSelected)
            {
                showMessageEvent.Awaiter.SetResult(true);
                return;
            }
            
            // The awaiter is completed before the throw so that the waiter is not left blocked by
            // the exception.
            if (showMessageEvent.Handled)
            {
                showMessageEvent.Awaiter.SetResult(true);
                throw new Exception("[BeforeShowMessageEventHandler] Message already handled!");
            }

            if (showMessageEvent.Message.Recipient != Recipient.Customer)
            {
                showMessageEvent.Awaiter.SetResult(true);
                return;
            }
            
            logger.Debug("Starting custom handling");
            PaymentErrorViewModel viewmodel = paymentErrorViewModelFunc();
            viewmodel.Message = showMessageEvent.Message.Message;

            if (showMessageEvent.Message.ScoMessage.HasValue)
            {
               // The enum value's name is interpolated into the key, giving a key like
               // ScoMessage.X for the localized text lookup.
               viewmodel.LocalizedMessageKey = $"ScoMessage.{showMessageEvent.Message.ScoMessage}";
            }

            new TimeoutCloser(viewmodel, showMessageEvent.Message.Timeout.GetValueOrDefault());

            navigationService.NavigateTo(viewmodel);
            // Task.Result blocks this thread until the customer picks an option on the screen, and
            // the chosen option is recorded on the event before the awaiter is released.
            showMessageEvent.Handle(viewmodel.SelectedOption.Task.Result);
            showMessageEvent.Awaiter.SetResult(true);
        }


        public Type EventType => typeof(BeforeShowMessageEvent);
    }
}
