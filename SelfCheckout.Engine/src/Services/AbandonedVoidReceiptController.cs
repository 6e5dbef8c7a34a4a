/*
 * Decides, through a chain of yes/no dialogs, whether an abandoned receipt is voided and whether
 * an attendant must confirm it. VoidReceipt asks the customer first and may ask a second customer
 * question, depending on the configured mode. It then either voids after an informational message
 * or asks the attendant. Each question gets its own DialogCancellationController, whose handlers
 * live only while that dialog is open. They cancel the dialog on a ProlongedInactivityEvent or
 * when another requester begins a void. A cancelled dialog counts as No, while an inactivity flag
 * seen after a customer dialog completes leads to a void without confirmation.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Core.Types;
using SelfCheckout.CashRegister;
using SelfCheckout.CashRegister.Messages;
using SelfCheckout.Engine.Events;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.AttendantServices;
using SelfCheckout.Engine.Interfaces.Configurations;
using SelfCheckout.Engine.Notifications;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.ViewModels.Tools;

namespace SelfCheckout.Engine.Services
{
    internal class AbandonedVoidReceiptController
        : IVoidReceiptController
    {
        private readonly AbandonedReceiptCancellationConfiguration configuration;
        private readonly LorleRelRegisterStateProvider cashRegisterService;
        private readonly IEventService eventService;
        private readonly IModalDialogService dialogService;

        public AbandonedVoidReceiptController(AbandonedReceiptCancellationConfiguration configuration, LorleRelRegisterStateProvider cashRegisterService,
            IEventService eventService, IModalDialogService dialogService)
        {
            this.configuration = configuration;
            this.cashRegisterService = cashRegisterService;
            this.eventService = eventService;
            this.dialogService = dialogService;
        }

        /// <summary>
        /// Returns true exactly when the voidReceipt delegate was awaited; every false path leaves
        /// the receipt untouched.
        /// </summary>
        public async Task<bool> VoidReceipt(
            Func<IModalDialogService, AttendantInformation, Task> voidReceipt,
            VoidRequester requester)
        {
            var result = await AskQuestion("label.idleness.question1", AuditoryInformationType.PromptToCancelTransaction,
                Recipient.Customer, requester);
            if (result == QuestionResult.ProlongedInactivity)
            {
                await CancelWithoutConfirmation(voidReceipt);
                return true;
            }

            // A Yes answer stops here, and so does a unit that does not operate as a customer
            // self-checkout: nothing further is asked and nothing is voided.
            if (result == QuestionResult.Yes || !cashRegisterService.OperatesAsCustomerSelfCheckoutUnit)
            {
                return false;
            }

            // In this mode a second customer question follows. Only No, or a cancelled dialog,
            // which AskQuestion reports as No, stops the void; a Yes falls through to
            // cancellation.
            if (configuration.Mode == AbandonedReceiptCancellationConfiguration.ModeType.SelfProductNonScannable)
            {
                result = await AskQuestion("label.idleness.question2", AuditoryInformationType.Timeout,
                    Recipient.Customer, requester);
                if (result == QuestionResult.ProlongedInactivity)
                {
                    await CancelWithoutConfirmation(voidReceipt);
                    return true;
                }

                if (result == QuestionResult.No)
                {
                    return false;
                }
            }

            // Reached after the first answer was No or cancelled. The attendant is asked only when
            // confirmation is not skipped, and then that answer decides the result.
            if (configuration.SkipAttendantConfirmation)
            {
                await CancelWithoutConfirmation(voidReceipt);
            }
            else
            {
                return await CancelWithConfirmation(voidReceipt, requester);
            }
            return true;
        }

        /// <summary>
        /// With confirmation skipped, the customer sees the message for 5000 ms; otherwise it goes
        /// to the attendant with no timeout. This also runs on the inactivity paths, whatever the
        /// mode, and the message is awaited before the delegate voids the receipt with null
        /// AttendantInformation.
        /// </summary>
        private async Task CancelWithoutConfirmation(Func<IModalDialogService, AttendantInformation, Task> voidReceipt)
        {
            int? timeoutMs;
            Recipient recipient;
            if (configuration.SkipAttendantConfirmation)
            {
                timeoutMs = 5000;
                recipient = Recipient.Customer;
            }
            else
            {
                timeoutMs = null;
                recipient = Recipient.Attendant;
            }
            await dialogService.ShowInformation(MessageText.Resource("label.idleness.attendantMessage"), recipient, new ShowMessageOptions
            {
                TimeoutMs = timeoutMs
            });
            await voidReceipt(dialogService, null);
        }

        private async Task<bool> CancelWithConfirmation(Func<IModalDialogService, AttendantInformation, Task> voidReceipt, VoidRequester requester)
        {
            // The attendant question has no audio prompt. Any answer other than Yes, including a
            // cancelled dialog, returns false without voiding.
            var result = await AskQuestion("label.idleness.attendantQuestion", null, Recipient.Attendant,
                requester);
            if (result == QuestionResult.Yes)
            {
                await voidReceipt(dialogService, null);
                return true;
            }
            return false;
        }

        private async Task<QuestionResult> AskQuestion(string question, AuditoryInformationType? auditoryInformation,
            Recipient recipient, VoidRequester requester)
        {
            try
            {
                var showMessageOptions = new ShowMessageOptions
                {
                    AuditoryMessage = auditoryInformation
                };

                // The controller's handlers stay registered only for this question. Disposing it
                // unregisters them and releases the token source once the dialog task ends.
                using (var tokenProvider = new DialogCancellationController(eventService, requester))
                {
                    var dialogTask =
                        dialogService.ShowYesNoDialog(MessageText.Resource(question), recipient, showMessageOptions,
                            tokenProvider.Token);
                    QuestionResult result;
                    // Only customer questions check the inactivity flag; an attendant answer is
                    // judged on Yes alone.
                    if (recipient == Recipient.Customer)
                    {
                        result = await AwaitCustomerResult(dialogTask, tokenProvider);
                    }
                    else
                    {
                        result = await AwaitAttendantResult(dialogTask);
                    }
                    return result;
                }
            }
            catch (OperationCanceledException)
            {
                return QuestionResult.No;
            }
        }

        private async Task<QuestionResult> AwaitAttendantResult(Task<ConfirmResult?> task)
        {
            var result = await task;
            return result == ConfirmResult.Yes ? QuestionResult.Yes : QuestionResult.No;
        }

        private async Task<QuestionResult> AwaitCustomerResult(Task<ConfirmResult?> task, DialogCancellationController cancellationController)
        {
            var result = await task;
            // The flag is checked after the dialog ends and takes precedence over the answer, so
            // even a Yes counts as inactivity once the flag was set.
            if (cancellationController.ProlongedInactivityDetected)
            {
                return QuestionResult.ProlongedInactivity;
            }
            return result == ConfirmResult.Yes ? QuestionResult.Yes : QuestionResult.No;
        }

        private enum QuestionResult { Yes, No, ProlongedInactivity }
        
        private class DialogCancellationController : IDisposable
        {
            private readonly CustomizableEventHandler eventHandler;
            private readonly CustomizableNotificationHandler notificationHandler;
            private readonly IEventService eventService;

            public bool ProlongedInactivityDetected { get; private set; }

            private readonly CancellationTokenSource tokenSource = new CancellationTokenSource();

            public DialogCancellationController([NotNull] IEventService eventService, VoidRequester requester)
            {
                this.eventService = eventService;
                // The flag is set before cancelling so that, once the dialog task ends,
                // AwaitCustomerResult can tell inactivity apart from other cancellation.
                eventHandler = new CustomizableEventHandler(typeof(ProlongedInactivityEvent), @event =>
                {
                    ProlongedInactivityDetected = true;
                    tokenSource.Cancel();
                });
                eventService.RegisterTemporaryEventHandler(eventHandler);

                notificationHandler = new CustomizableNotificationHandler(typeof(BeginVoidTransactionNotification),
                    @event =>
                    {
                        // A void announced by the same requester is ignored; one from any other
                        // requester cancels this question's token.
                        if (((BeginVoidTransactionNotification)@event).Requester != requester)
                        {
                            tokenSource.Cancel();
                        }
                    });
                eventService.RegisterNotificationHandler(notificationHandler);
            }

            public CancellationToken Token => tokenSource.Token;

            public void Dispose()
            {
                tokenSource.Dispose();
                eventService.UnregisterTemporaryEventHandler(eventHandler);
                eventService.UnregisterNotificationHandler(notificationHandler);
            }
        }
    }
}
