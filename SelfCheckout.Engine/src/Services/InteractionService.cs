/*
 * Answers the cash register's prompts on the kiosk: messages go through the POS message service;
 * data is asked on the numeric input screen (of the attendant for attendant data or where the
 * recipient was overridden), customer data on the customer form; each can be cancelled by the
 * cash register. A status message stays on screen until the next one (an empty one closes it).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.CashRegister.Messages;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.ViewModels;
using SelfCheckout.Engine.ViewModels.Tools;
using SelfCheckout.Tools.Wpf;

namespace SelfCheckout.Engine.Services
{
    internal class InteractionService : IInteractionService
    {
        private readonly PosMessageService posMessageService;
        private readonly IModalDialogService dialogService;
        private readonly INavigationService navigationService;
        /// <summary>
        /// Replaces, per data type, the default recipient chosen by GetRecipient until that type is
        /// reset.
        /// </summary>
        private readonly Dictionary<DataNeededType, Recipient> recipientOverrides = new Dictionary<DataNeededType, Recipient>();
        private readonly object syncRoot = new object();
        /// <summary>
        /// Source of the most recent input only; each new input replaces it, so CancelInput reaches
        /// only the latest dialog or form.
        /// </summary>
        private CancellationTokenSource inputCancellation;
        /// <summary>
        /// Handle of the open status screen; disposing it closes that screen.
        /// </summary>
        private IDisposable statusScreen;

        public InteractionService(PosMessageService posMessageService, IModalDialogService dialogService, INavigationService navigationService)
        {
            this.posMessageService = posMessageService;
            this.dialogService = dialogService;
            this.navigationService = navigationService;
        }

        public Task<PosResponse> ShowMessage(PosMessage posMessage)
        {
            return posMessageService.ShowMessage(posMessage);
        }

        public void CancelMessage()
        {
            posMessageService.CancelMessage();
        }

        public async Task<Tuple<BasicOption?, string>> DataNeeded(DataNeeded dataNeeded)
        {
            var builder = new NumericInputConfiguration.Builder()
                .WithMessage(dataNeeded.Message)
                .WithCancellationToken(StartInput().Token);
            if (GetRecipient(dataNeeded.NeededType) == Recipient.Attendant)
            {
                // Data meant for the attendant asks for attendant verification, which may be
                // cancelled.
                builder.WithAttendantVerification(new VerificationDetails { CanCancel = true });
            }

            try
            {
                return await dialogService.ShowInputDialog<Tuple<BasicOption?, string>>(CommonNavigationTargets.NumericInput, builder.Build());
            }
            catch (OperationCanceledException)
            {
                return Tuple.Create<BasicOption?, string>(BasicOption.Cancel, string.Empty);
            }
        }

        public async Task<Tuple<BasicOption?, CustomerDto>> ProvideCustomerData(CustomerEditRequest customerEdit)
        {
            var form = new CustomerForm(customerEdit.Customer,
                customerEdit.AdditionalData.ToDictionary(d => d.Key, d => bool.TryParse(d.Value, out bool value) && value));
            var screen = new ProvideCustomerViewModel(form);
            // The registration is disposed once the form completes, so a later CancelInput no
            // longer reaches this screen.
            using (StartInput().Token.Register(screen.Cancel))
            {
                navigationService.NavigateTo(screen);
                return await screen.TaskCompletionSource.Task;
            }
        }

        public void CancelInput()
        {
            lock (syncRoot)
            {
                inputCancellation?.Cancel();
            }
        }

        public void ShowStatusMessage(string statusMessage)
        {
            lock (syncRoot)
            {
                statusScreen?.Dispose();
                // The previous screen is closed first; null or empty text then opens nothing, so
                // ShowStatusMessage("") after a message leaves no status screen.
                statusScreen = string.IsNullOrEmpty(statusMessage) ? null : dialogService.OpenStatusScreen(MessageText.Literal(statusMessage));
            }
        }

        public void OverrideDefaultRecipientForDataNeeded(DataNeededType dataNeededType, Recipient recipient)
        {
            recipientOverrides[dataNeededType] = recipient;
        }

        public void ResetDefaultRecipientForDataNeeded(DataNeededType dataNeededType)
        {
            recipientOverrides.Remove(dataNeededType);
        }

        private Recipient GetRecipient(DataNeededType dataNeededType)
        {
            if (recipientOverrides.TryGetValue(dataNeededType, out Recipient recipient))
            {
                return recipient;
            }
            // Without an override only AttendantString goes to the attendant; every other type
            // goes to the customer.
            return dataNeededType == DataNeededType.AttendantString ? Recipient.Attendant : Recipient.Customer;
        }

        private CancellationTokenSource StartInput()
        {
            lock (syncRoot)
            {
                inputCancellation = new CancellationTokenSource();
                return inputCancellation;
            }
        }
    }
}
