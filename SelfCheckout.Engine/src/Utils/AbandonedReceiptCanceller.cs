/*
 * Cancels receipts the customer has walked away from. Idle notifications reach Handle either as
 * events from the event service or as MachineIdle alerts. A guard flag lets only one dialog
 * sequence run at a time. An empty receipt is voided at once. Otherwise the customer is asked
 * whether to continue and then whether to cancel. If they confirm, the receipt is voided, either
 * directly or after an attendant agrees, depending on configuration. Prolonged inactivity during
 * any customer question cancels without further questions.
 */
using System;
using System.Reactive.Linq;
using System.Threading.Tasks;
using log4net;
using SelfCheckout.CashRegister.Messages;
using SelfCheckout.Engine.Events;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Alerts;
using SelfCheckout.Engine.Interfaces.Alerts.Entities;
using SelfCheckout.Engine.Localization;
using SelfCheckout.Engine.Services;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.ViewModels;
using SelfCheckout.Engine.ViewModels.AttendantCommands;
using SelfCheckout.Engine.ViewModels.Tools;
using SelfCheckout.Engine.Interfaces.Events;
using SelfCheckout.CashRegister;

namespace SelfCheckout.Engine.Utils
{
    public class AbandonedReceiptCanceller : IEventHandler
    {
        private readonly VoidTransactionCommand voidTransactionCommand;
        private readonly LorleRelRegisterService cashRegisterService;
        private readonly IModalDialogService dialogService;
        private readonly IScoStateService scoStateService;
        /// <summary>
        /// Read once at construction from AbandonedReceiptCancellation/SkipAttendantConfirmation;
        /// false when either node is missing.
        /// </summary>
        private readonly bool skipAttendantConfirmation;

        /// <summary>
        /// True while a dialog sequence is running, guarded by syncRoot; further idle notifications
        /// in that time are dropped.
        /// </summary>
        private bool handlingEvent;
        private readonly object syncRoot = new object();

        public AbandonedReceiptCanceller(VoidTransactionCommand voidTransactionCommand,
            LorleRelRegisterService cashRegisterService,
            IEventService eventService,
            IModalDialogService dialogService,
            IScoStateService scoStateService,
            IAlertService alertService
        )
        {
            this.voidTransactionCommand = voidTransactionCommand;
            this.cashRegisterService = cashRegisterService;
            this.dialogService = dialogService;
            this.scoStateService = scoStateService;
            this.skipAttendantConfirmation = ReadSkipAttendantConfirmationConfigValue();
            
            // Registered for NotifyAttendantEvent. The alert subscription turns MachineIdle alerts
            // into the same kind of event, so both sources take one path.
            eventService.AddEventHandler(this);

            // IdlenessDetector tells of idleness by its MachineIdle alert
            alertService.OfType<AlertInvoked>()
                .Where(change => change.Alert.Type == AttendantAlertRepository.MachineIdle)
                .Subscribe(_ => Handle(new NotifyAttendantEvent(AttendantNotificationReason.MachineIdle), null, null));
        }

        private static bool ReadSkipAttendantConfirmationConfigValue()
        {
            if (!Core.Configuration.Config.Root.HasNode("AbandonedReceiptCancellation"))
            {
                return false;
            }

            var node = Core.Configuration.Config.Root["AbandonedReceiptCancellation"];

            if (!node.HasNode("SkipAttendantConfirmation"))
            {
                return false;
            }

            return node["SkipAttendantConfirmation"].GetBool();
        }

        public async void Handle(IEvent eventToHandle, Action setBusyAction, Action setIdleAction)
        {
            // Only MachineIdle notifications are acted on; every other event is ignored.
            if (!(eventToHandle is NotifyAttendantEvent notifyEvent) || notifyEvent.NotificationReason != AttendantNotificationReason.MachineIdle)
            {
                return;
            }

            // With no started or non-empty receipt, the interface language is reloaded. This
            // happens before the guard check, so it runs even while another sequence is busy.
            if (!cashRegisterService.IsCurrentReceiptStarted() || cashRegisterService.Receipt == null || cashRegisterService.Receipt.Positions.Count == 0)
            {
                TranslationSource.Instance.LoadInterfaceLanguage();
            }

            lock (this.syncRoot)
            {
                if (this.handlingEvent)
                {
                    return;
                }

                this.handlingEvent = true;
            }

            // The finally block clears the flag even if the sequence throws, so later idle
            // notifications are handled again.
            try
            {
                await InternalHandle();
            }
            finally
            {
                lock (this.syncRoot)
                {
                    this.handlingEvent = false;
                }
            }
        }

        private async Task InternalHandle()
        {
            // Only idle or payment receipt states are handled; in any other state nothing happens.
            if (scoStateService.CurrentState.Type != ScoStateType.ReceiptIdle && scoStateService.CurrentState.Type != ScoStateType.ReceiptPayment)
            {
                return;
            }

            // A missing or empty receipt has nothing to lose, so it is voided without asking
            // anyone.
            if (cashRegisterService.Receipt == null || cashRegisterService.Receipt?.Positions?.Count == 0)
            {
                await voidTransactionCommand.Execute();
                return;
            }

            // A Yes keeps the receipt. A No leads to the second question instead of cancelling at
            // once.
            var result1 = await AskQuestion("label.idleness.question1", AuditoryInformationType.IdlenessContinueQuestion, Recipient.Sco);

            if (result1 == QuestionResult.ProlongedInactivity)
            {
                await CancelWithoutConfirmation();
                return;
            }

            if (result1 == QuestionResult.Yes)
            {
                return;
            }

            // Only an explicit Yes here goes on to cancel; No or a dismissed dialog keeps the
            // receipt.
            var result2 = await AskQuestion("label.idleness.question2", AuditoryInformationType.IdlenessCancelQuestion, Recipient.Sco);

            if (result2 == QuestionResult.ProlongedInactivity)
            {
                await CancelWithoutConfirmation();
                return;
            }

            if (result2 != QuestionResult.Yes)
            {
                return;
            }

            if (skipAttendantConfirmation)
            {
                await CancelWithoutConfirmation();
            }
            else
            {
                await CancelWithConfirmation();
            }
        }

        /// <summary>
        /// Voids the receipt after showing a notice. With attendant confirmation skipped, the
        /// notice goes to the customer and closes after 5000 ms. Otherwise it goes to the attendant
        /// with no timeout and is awaited before voiding.
        /// </summary>
        private async Task CancelWithoutConfirmation()
        {
            int? timeout;
            Recipient recipient;

            if (skipAttendantConfirmation)
            {
                timeout = 5000;
                recipient = Recipient.Sco;
            }
            else
            {
                timeout = null;
                recipient = Recipient.Attendant;
            }

            await dialogService.ShowInformation(MessageText.Resource("label.idleness.attendantMessage"), recipient, new ShowMessageOptions {TimeoutMs = timeout});
            await voidTransactionCommand.Execute();
        }

        private async Task CancelWithConfirmation()
        {
            // Attendant questions get no inactivity handler, so the receipt is voided only on an
            // explicit Yes.
            var result = await AskQuestion("label.idleness.attendantQuestion", null, Recipient.Attendant);

            if (result == QuestionResult.Yes)
            {
                await voidTransactionCommand.Execute();
            }
        }

        /// <summary>
        /// Maps the confirm dialog to Yes or No, or to ProlongedInactivity when that event arrived
        /// while a customer question was open.
        /// </summary>
        private async Task<QuestionResult> AskQuestion(string question, AuditoryInformationType? auditoryInformation, Recipient recipient)
        {
            var prolongedInactivityDetected = false;

            Action<MessageViewModel> beforeNavigateAction = null;
            
            if (recipient == Recipient.Sco)
            {
                beforeNavigateAction = (messageViewModel) =>
                {
                    // Before the dialog is shown, a handler is attached that sets the flag and
                    // answers No, so the await returns.
                    var handler = new CustomizableEventHandler(typeof(ProlongedInactivityEvent), @event =>
                    {
                        prolongedInactivityDetected = true;
                        messageViewModel.No();
                    });

                    messageViewModel.AddCustomizableEventHandler(handler);
                };
            }
            
            var result = await dialogService.ConfirmMessage(
                MessageText.Resource(question),
                recipient,
                ConfirmType.YesNo,
                new ShowMessageOptions
                {
                    AuditoryMessage = auditoryInformation,
                    BeforeNavigateAction = beforeNavigateAction
                });
            
            // Checked first because the forced No would otherwise read as a normal refusal.
            if (prolongedInactivityDetected)
            {
                return QuestionResult.ProlongedInactivity;
            }

            if (result == ConfirmResult.Confirmed)
            {
                return QuestionResult.Yes;
            }

            return QuestionResult.No;
        }

        public Type EventType => typeof(NotifyAttendantEvent);

        private enum QuestionResult
        {
            Yes,
            No,
            ProlongedInactivity
        }
    }
}
