/*
 * Extends AttendantTests with flows that start from an open receipt, using its container, dialogs,
 * navigation and OpenLaneAndReceipt. Payment and loyalty card entry are started as tasks. The test
 * then answers the screens they wait on, either by replacing dialogs.Screens or dialogs.Answers or
 * by acting on the view model that navigation shows, and waits for the task's result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Caliburn.Micro;
using SelfCheckout.Base.Interfaces.Entities;
using SelfCheckout.CashRegister;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Events;
using SelfCheckout.Engine.Payments;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.ViewModels;
using SelfCheckout.Engine.ViewModels.AbstractClasses;
using SelfCheckout.Engine.ViewModels.Tools;
using Xunit;
using ScannedPluInputMode = CashRegister.Entities.PluInputMode;

namespace SelfCheckout.Engine.Tests
{
    // The customer's way to payment and the loyalty card, on the attendant tests' lane.
    public partial class AttendantTests
    {
        [Fact]
        public void TwoArticlesArePaidWithCashAfterTheAgeCheckAndAMinorsAgeArticleIsVoided()
        {
            // The shipped Repositories.xml's Cash, as ScoBootstrapper.RegisterPayments builds it (Mono cannot load the bootstrapper).
            ((PaymentProvider)container.Resolve<IPaymentProvider>()).Register(PaymentFactory.Payment("Cash", PaymentType.Code.Cash, new AddPaymentByTenderTypeStrategy("cash")).Build());
            var cashRegister = OpenLaneAndReceipt("5900000000031", "5900000000017");
            // The screen factories are keyed by screen id, so the replaced dialog handler can
            // build the real view model for the requested screen. The handler casts it to
            // AgeVerificationViewModel.
            var factories = container.Resolve<IEnumerable<IInputScreenFactory>>().ToDictionary(f => f.ScreenId);
            bool adult = true;
            dialogs.Screens = async (id, configuration) =>
            {
                var age = (AgeVerificationViewModel)factories[id].Create(configuration);
                // The handler reads adult each time a screen opens, so changing it later affects
                // only the second payment.
                if (adult) age.Adult(); else age.NotAdult();
                return await age.TaskCompletionSource.Task;
            };
            var payment = container.Resolve<IPaymentService>();

            // Pay is not awaited yet, because it waits on the tender selection screen, where the
            // test then picks Cash.
            var paying = payment.Pay();
            WaitFor(() => navigation.CurrentItem is SelectionViewModel<PaymentSelectionProvider>);
            var tenders = (SelectionViewModel<PaymentSelectionProvider>)navigation.CurrentItem;
            tenders.OnItemSelected(tenders.Items.Cast<PaymentContentViewModel>().Single(t => t.PaymentId == "Cash"));
            Assert.True(paying.Wait(10000));
            // A null receipt after the payment shows that the transaction was closed.
            WaitFor(() => cashRegister.Receipt == null);

            WaitFor(() => states.CurrentState.Type == ScoStateType.AwaitingCustomer);
            // In the second round the customer is answered as a minor. The first code is then
            // voided, leaving only Bread, and Pay returns while the tender screen from the first
            // round is still current.
            adult = false;
            Scan("5900000000031");
            Scan("5900000000024");
            Assert.True(payment.Pay().Wait(10000));
            Assert.False(cashRegister.IsAnAdult);
            WaitFor(() => cashRegister.Receipt.Positions.Single().Article.ArticleName == "Bread");
            Assert.Same(tenders, navigation.CurrentItem);
        }

        [Fact]
        public void AnArticleToVerifyVisuallyStopsThePaymentUntilTheAttendantConfirms()
        {
            OpenLaneAndReceipt("5900000000055");
            // Answering false to the visual verification dialog must make the before-payment
            // helper cancel entry to payment.
            dialogs.Answers["VisualVerifyItem"] = false;

            Assert.Equal(EnterPaymentResult.EnterCancelled, container.Resolve<BeforeEnterPaymentViewHelper>().ExecuteAsync().Result);
        }

        [Fact]
        public void ALoyaltyCardScannedOnItsScreenIsAddedOnTheCashRegister()
        {
            var cashRegister = OpenLaneAndReceipt("5900000000024");
            var card = new LoyaltyCardInputViewModel(container.Resolve<IEventService>(), dialogs, navigation);
            // The card screen is set as navigation.Next, so the helper's navigation reaches this
            // instance.
            navigation.Next = card;

            // What the receipt screen's banner (ReceiptPositionsViewModel.BannerClicked) calls.
            container.Resolve<ILoyaltyCardHelper>().ScanLoyalty();
            // The card screen is activated by hand before the loyalty barcode is published to it.
            ScreenExtensions.TryActivate(card);
            container.Resolve<IEventAggregator>().PublishOnBackgroundThread(new BarcodeEnteredEvent(new Barcode("LC-7", ScannedPluInputMode.Scanner)));

            WaitFor(() => cashRegister.IsAnyLoyaltyCardOnReceipt);
        }

        [Fact]
        public void TheLoyaltyCardIsAskedForBeforePayment()
        {
            var cashRegister = OpenLaneAndReceipt("5900000000024");
            var card = new LoyaltyCardInputViewModel(container.Resolve<IEventService>(), dialogs, navigation);
            navigation.Next = card;
            var action = new ScanLoyaltyCardBeforePaymentAction(cashRegister, navigation, dialogs, container.Resolve<ILoyaltyCardHelper>());

            Assert.True(action.ShouldExecute());
            // Started without waiting, because the action waits on the card screen. Entering a
            // number and applying it lets the action finish with EnterConfirmed.
            var result = action.ExecuteAsync();
            card.LoyaltyCardNumber = "LC 8";
            card.ApplyInput();

            Assert.Equal(EnterPaymentResult.EnterConfirmed, result.Result);
            WaitFor(() => cashRegister.IsAnyLoyaltyCardOnReceipt);
            // Once a card is on the receipt, the action must no longer ask to run.
            Assert.False(action.ShouldExecute());
        }
    }
}
