/*
 * Attendant login: the view hands in login and password (or, where allowed, a scanned ID); the
 * configured validator checks them at the cash register. Valid credentials complete the input
 * with Yes, cancelling completes it with No; a refusal shows the validator's message.
 */
using System;
using System.Threading.Tasks;
using Caliburn.Micro;
using Core.Resources;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.AttendantServices;
using SelfCheckout.Engine.Interfaces.Events;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.ViewModels.AbstractClasses;
using SelfCheckout.Engine.ViewModels.Interfaces;

namespace SelfCheckout.Engine.ViewModels
{
    public class LoginPasswordAuthViewModel : ScreenWithCustomBarcodeHandling, IInputScreen<Tuple<BasicOption, AttendantCredentials>>
    {
        private readonly LoginPasswordAuthConfiguration configuration;
        private string message;

        public LoginPasswordAuthViewModel(LoginPasswordAuthConfiguration configuration, IEventService eventService) : base(eventService)
        {
            this.configuration = configuration;
            configuration.CancellationToken.Register(() => TaskCompletionSource.TrySetCanceled());
        }

        public TaskCompletionSource<Tuple<BasicOption, AttendantCredentials>> TaskCompletionSource { get; } = new TaskCompletionSource<Tuple<BasicOption, AttendantCredentials>>();

        public string Message
        {
            get => message;
            set
            {
                message = value;
                NotifyOfPropertyChange(() => Message);
            }
        }

        public string LocalizationKey { get; set; }

        public bool IdScanningAllowed => configuration.IdScanningAllowed;

        public void ExternalOnSelected(string username, string password)
        {
            Submit(new AttendantCredentials(username, password, null));
        }

        public void CancelVerify()
        {
            TaskCompletionSource.TrySetResult(Tuple.Create(BasicOption.No, (AttendantCredentials)null));
            TryClose();
        }

        /// <summary>An attendant's ID card scanned while the login shows, where the configuration allows it.</summary>
        public override void Handle(IEvent eventToHandle, Action setBusyAction, Action setIdleAction)
        {
            if (IdScanningAllowed)
            {
                Submit(new AttendantCredentials(null, null, ((BarcodeEnteredEvent)eventToHandle).Barcode.Code));
            }
        }

        private void Submit(AttendantCredentials credentials)
        {
            if (configuration.Validator != null && !configuration.Validator.Validate(credentials, out IMultiLangString errorMessage))
            {
                Message = errorMessage?.GetText();
                return;
            }
            TaskCompletionSource.TrySetResult(Tuple.Create(BasicOption.Yes, credentials));
            TryClose();
        }
    }
}
