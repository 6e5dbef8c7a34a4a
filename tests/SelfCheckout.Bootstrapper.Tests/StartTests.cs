using System;
using System.Threading;
using Autofac;
using Caliburn.Micro;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.Base.Interfaces.Entities;
using SelfCheckout.CashRegister;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.CashRegister.Requests;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Events;
using SelfCheckout.Engine.Payments;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.ViewModels;
using Xunit;
using ScannedPluInputMode = CashRegister.Entities.PluInputMode;

namespace SelfCheckout.Bootstrapper.Tests
{
    /// <summary>The kiosk's screens after its start: the main window's shell conducts the navigated screens.</summary>
    [Collection("kiosk")]
    public class StartTests
    {
        private readonly Kiosk kiosk;

        public StartTests(Kiosk kiosk)
        {
            this.kiosk = kiosk;
        }

        /// <summary>The screen navigated to once it is active (the engine may navigate meanwhile).</summary>
        internal static T Active<T>(Kiosk kiosk, Func<T, bool> which = null) where T : class, IScreen
        {
            var navigation = kiosk.Container.Resolve<INavigationService>();
            for (int i = 0; i < 100 && !(navigation.CurrentItem is T screen && screen.IsActive && (which == null || which(screen))); i++)
            {
                Thread.Sleep(100);
            }
            var current = navigation.CurrentItem as T;
            Assert.True(current != null && current.IsActive && (which == null || which(current)), $"{typeof(T).Name} is not active; {navigation.CurrentItem?.GetType().Name} is");
            return current;
        }

        internal static void Scan(Kiosk kiosk, string code) =>
            kiosk.Container.Resolve<IEventAggregator>().PublishOnBackgroundThread(new BarcodeEnteredEvent(new Barcode(code, ScannedPluInputMode.Scanner)));

        /// <summary>A cashier logs in at the cash register; the lane opens.</summary>
        internal static IScoStateService LogIn(Kiosk kiosk)
        {
            var states = kiosk.Container.Resolve<IScoStateService>();
            kiosk.Container.Resolve<Engine.Communication.Interfaces.IScoService>().Login(new LoginRequest());
            for (int i = 0; i < 100 && states.CurrentState.Type != ScoStateType.AwaitingCustomer && states.CurrentState.Type != ScoStateType.ReceiptIdle; i++)
            {
                Thread.Sleep(100);
            }
            return states;
        }

        [Fact]
        public void TheConductorAndTheNavigatedScreenAreActive()
        {
            var navigation = (IScreen)kiosk.Container.Resolve<INavigationService>();
            Assert.True(navigation.IsActive);
            kiosk.Container.Resolve<IModalDialogService>().OpenIdleScreen();
            Active<IdleViewModel>(kiosk);
        }

        [Fact]
        public void AnUnknownBarcodesMessageAnswersWhenAcknowledged()
        {
            var states = LogIn(kiosk);
            Scan(kiosk, "5900000000024");
            for (int i = 0; i < 100 && states.CurrentState.Type != ScoStateType.ReceiptIdle; i++)
            {
                Thread.Sleep(100);
            }
            Scan(kiosk, "404");
            var message = Active<MessageViewModel>(kiosk, m => m.LocalizedMessageKey == "ScoMessage.ItemNotFound");
            message.Ok();
            Assert.True(message.TaskCompletionSource.Task.Wait(5000));
            Assert.Equal(BasicOption.Ok, message.TaskCompletionSource.Task.Result);
            // The bread is put in the bagging area.
            ((Devices.Interfaces.Scales.IScaleManipulator)global::CashRegister.Engine.Devices.Devices.Instance["SecurityScale"]).IncrementWeight(500);
        }

        [Fact]
        public void ALoyaltyCardScannedOnTheLoyaltyScreenReachesIt()
        {
            var screen = (LoyaltyCardInputViewModel)kiosk.Container.Resolve<INavigationService>().NavigateTo("LoyaltyCardScan");
            Active<LoyaltyCardInputViewModel>(kiosk);
            Scan(kiosk, "2900000000017");
            Assert.True(screen.TaskCompletionSource.Task.Wait(5000));
            Assert.Equal("2900000000017", screen.TaskCompletionSource.Task.Result.LoyaltyCardNumber);
        }
    }
}
