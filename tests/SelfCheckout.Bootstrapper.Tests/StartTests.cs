using System;
using System.Threading;
using Autofac;
using Caliburn.Micro;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.Base.Interfaces.Entities;
using SelfCheckout.CashRegister.Requests;
using SelfCheckout.Engine.Interfaces.Events;
using SelfCheckout.Engine.Services.Interfaces;
using Xunit;
using ScannedPluInputMode = CashRegister.Entities.PluInputMode;

namespace SelfCheckout.Bootstrapper.Tests
{
    /// <summary>The steps the kiosk tests share, on the kiosk after its start.</summary>
    internal static class StartTests
    {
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

        /// <summary>A scan queued before the test goes on, so that scans are handled in the order they are made.</summary>
        internal static void Scan(Kiosk kiosk, string code) =>
            kiosk.Container.Resolve<IEventAggregator>().PublishOnCurrentThread(new BarcodeEnteredEvent(new Barcode(code, ScannedPluInputMode.Scanner)));

        /// <summary>A cashier logs in at the cash register; the lane opens.</summary>
        internal static IScoStateService LogIn(Kiosk kiosk)
        {
            var states = kiosk.Container.Resolve<IScoStateService>();
            kiosk.Container.Resolve<Engine.Communication.Interfaces.IScoService>().Login(new LoginRequest());
            for (int i = 0; i < 100 && states.CurrentState.Type != ScoStateType.AwaitingCustomer && states.CurrentState.Type != ScoStateType.ReceiptIdle; i++)
            {
                Thread.Sleep(100);
            }
            Assert.True(states.CurrentState.Type == ScoStateType.AwaitingCustomer || states.CurrentState.Type == ScoStateType.ReceiptIdle, $"the lane is {states.CurrentState.Type}");
            return states;
        }
    }
}
