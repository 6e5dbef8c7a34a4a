/*
 * Shown while the customer waits for the attendant: completes true and closes when the attendant takes
 * over (Navigate, e.g. on the attendant barcode, or its wait is cancelled) and false on Back. When first
 * shown it calls the attendant with the AssistanceRequested alert (whose revoker withdraws it once the
 * screen is left), unless the attendant is already called (the wait goes on in a new screen while the
 * attendant logs in).
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using SelfCheckout.Engine.Interfaces.Alerts;
using SelfCheckout.Engine.Interfaces.Alerts.Entities;
using SelfCheckout.Engine.Localization;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.ViewModels.Interfaces;

namespace SelfCheckout.Engine.ViewModels
{
    public class AwaitingForAttendantViewModel : Screen, IInputScreen<bool>
    {
        private readonly INavigationService navigationService;
        private readonly IAlertService alertService;

        public AwaitingForAttendantViewModel(AwaitingForAttendantConfiguration configuration, INavigationService navigationService, IAlertService alertService)
        {
            this.navigationService = navigationService;
            this.alertService = alertService;
            Message = configuration.AdditionalMessage;
            BackOnly = configuration.BackOnly;
            // Cancelled when the attendant arrives (or the dialog waiting for them is cancelled): the
            // waiting is over, and whoever waits reads which from its own state.
            configuration.CancellationToken.Register(() =>
            {
                TaskCompletionSource.TrySetResult(true);
                TryClose();
            });
        }

        public TaskCompletionSource<bool> TaskCompletionSource { get; } = new TaskCompletionSource<bool>();

        public string Message { get; set; }

        public string LocalizationKey { get; set; }

        public bool BackOnly { get; }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            if (!alertService.ActiveAlerts.Any(a => a.Type == "AssistanceRequested"))
            {
                alertService.Invoke(new Alert("AssistanceRequested", MultiLangStringFactory.CreateNonTranslatable(Message ?? string.Empty), DateTime.Now));
            }
        }

        public void Navigate(string namedScreen)
        {
            TaskCompletionSource.TrySetResult(true);
            TryClose();
            navigationService.NavigateTo(namedScreen);
        }

        public void Back()
        {
            TaskCompletionSource.TrySetResult(false);
            TryClose();
        }
    }
}
