/*
 * Shows startup progress messages as they arrive and closes itself when the startup stream
 * completes.
 */
using Caliburn.Micro;
using System;
using System.Collections.ObjectModel;
using SelfCheckout.Base.Interfaces;

namespace SelfCheckout.Bootstrapper.ViewModels
{
    internal class InitializingViewModel : Screen
    {
        private readonly IObservable<ApplicationStartupMessage> provider;
        public ObservableCollection<ApplicationStartupMessage> LogLines { get; set; }

        private IDisposable subscription;

        public InitializingViewModel(IObservable<ApplicationStartupMessage> provider)
        {
            this.provider = provider;
            LogLines = new ObservableCollection<ApplicationStartupMessage>();
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Each message is added on the UI thread because the bound ObservableCollection must
            // be changed there. The completion callback closes the screen.
            subscription = provider.Subscribe(data => Execute.BeginOnUIThread(() =>
            {
                LogLines.Add(data);
                NotifyOfPropertyChange("LogLines");
            }), () =>
            {
                TryClose();
            });
        }

        protected override void OnDeactivate(bool close)
        {
            if (close)
            {
                // The subscription is released only on a real close, not on a plain deactivation.
                subscription.Dispose();
            }
            base.OnDeactivate(close);
        }
    }
}
