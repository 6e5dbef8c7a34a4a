/*
 * Shows a configurable message as a Caliburn.Micro screen with a fixed button set and passes the
 * chosen option back through a TaskCompletionSource that completes when the screen closes. The
 * constructor copies display settings from the configuration, may start a timeout closer, and ties
 * cancellation to the button that fits the option set. When an attendant session is present,
 * activation switches the UI to the interface language, and the closing deactivation logs the
 * activity, disposes the session and restores the customer's language. Callers await
 * TaskCompletionSource.Task, which completes only after every other step of the closing
 * deactivation.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using Caliburn.Micro;
using Core.Types;
using log4net;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.CashRegister.Messages;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.AttendantServices;
using SelfCheckout.Engine.Interfaces.AttendantServices.Entities;
using SelfCheckout.Engine.Interfaces.Alerts;
using SelfCheckout.Engine.Interfaces.Alerts.Entities;
using SelfCheckout.Engine.Localization;
using SelfCheckout.Engine.Utils;
using SelfCheckout.Engine.ViewModels.Interfaces;
using SelfCheckout.Engine.ViewModels.Tools;
using SelfCheckout.Engine.Views.Controls.Commands;

#endregion Using Directives

namespace SelfCheckout.Engine.ViewModels
{
    public class MessageViewModel : Screen, IInputScreen<BasicOption?>
    {
        #region Private Members

        private readonly MessageConfiguration configuration;
        private readonly IAttendantService attendantService;
        private readonly IAlertService alertService;
        private readonly ICustomerAuditoryInformation auditoryInformation;
        private readonly Services.Interfaces.IEventService eventService;
        /// <summary>
        /// Handlers added through AddCustomizableEventHandler are kept here so that the closing
        /// deactivation can unregister each of them from the event service.
        /// </summary>
        private readonly List<IEventHandler> customizableEventHandlers = new List<IEventHandler>();
        /// <summary>
        /// Null means the message is for the customer. It is set through AttendantSession so
        /// bindings are notified, and cleared directly after the session is disposed on close.
        /// </summary>
        private IAttendantSession attendantSession;
        /// <summary>
        /// Culture name captured on activation before switching to the attendant's language, and
        /// used to switch back on close.
        /// </summary>
        private string customerLanguage;

        #endregion 

        #region Public Properties

        /// <summary>
        /// Completed once, in the closing branch of OnDeactivate. SetResult throws if the task is
        /// already complete.
        /// </summary>
        public TaskCompletionSource<BasicOption?> TaskCompletionSource { get; }

        public string Message { get; set; }
        public string LocalizationKey { get; set; }

        public bool CanAccept => true;

        public string LocalizedMessageKey => configuration.LocalizedMessageKey;

        public MessageGenerator GeneratedMessage => configuration.GeneratedMessage;

        /// <summary>
        /// Null when no generator is configured. It is re-read by the view each time the language
        /// changes.
        /// </summary>
        public string GeneratedMessageValue => GeneratedMessage?.Text;

        public BasicList Options => configuration.Options;

        /// <summary>
        /// The Can* guards enable only the buttons of the configured set. For example, OkCancel
        /// enables Ok and Cancel, and YesNo enables Yes and No.
        /// </summary>
        public bool CanYes => Options == BasicList.YesNo;

        public bool CanNo => Options == BasicList.YesNo;

        public bool CanOk => Options == BasicList.OK || Options == BasicList.OkCancel;

        public bool CanCancel => Options == BasicList.OkCancel;

        public bool CanBack => Options == BasicList.ListBack;

        public BasicOption? Response { get; set; }

        #endregion Public Properties

        #region ViewModel Properties

        /// <summary>
        /// Derived from the session, so it follows the AttendantSession setter's change
        /// notifications.
        /// </summary>
        public Recipient Recipient => (AttendantSession == null) ? Recipient.Customer : Recipient.Attendant;

        public string AccessRightId { get; set; }

        public string AdditionalMessage { get; set; }

        public AuditoryInformationType? AuditoryMessage { get; set; }

        public bool HideCallAttendantButton => configuration.CallAttendantButtonVisibility == CallAttendantButtonVisibility.Hidden;

        public bool HideShellMenu => configuration.ShellMenuHidden;

        #endregion

        #region Commands

        /// <summary>
        /// Closes without setting Response, so the result is whatever Response already holds, which
        /// is null by default.
        /// </summary>
        public void Close()
        {
            logger.Info("Closing");
			TryClose();
        }

        public void Yes()
        {
            Response = BasicOption.Yes;
            TryClose();
        }

        public void No()
        {
            Response = BasicOption.No;
            TryClose();
        }

        public void Ok()
        {
            Response = BasicOption.Ok;
            TryClose();
        }

        public void Cancel()
        {
            Response = BasicOption.Cancel;
            TryClose();
        }

        /// <summary>
        /// Like Close, Back leaves Response untouched, so a ListBack message normally completes
        /// with null.
        /// </summary>
        public void Back()
        {
            logger.Info("Going Back");
            TryClose();
        }
        #endregion

        readonly ILog logger = LogManager.GetLogger(typeof(MessageViewModel));

        public MessageViewModel
        (
            [NotNull] MessageConfiguration configuration,
            [CanBeNull]IAttendantSession attendantSession,
            IAttendantService attendantService,
            IAlertService alertService,
            ICustomerAuditoryInformation auditoryInformation,
            Services.Interfaces.IEventService eventService
        )
        {
            this.configuration = configuration;
            this.attendantService = attendantService;
            this.alertService = alertService;
            this.auditoryInformation = auditoryInformation;
            this.eventService = eventService;

            Message = configuration.Message;

            if (configuration.ShowMessageOptions != null)
            {
                AdditionalMessage = configuration.ShowMessageOptions.AdditionalMessage;
                AccessRightId = configuration.ShowMessageOptions.AccessRightId;
                AuditoryMessage = configuration.ShowMessageOptions.AuditoryMessage;

                // A missing, zero or negative timeout starts no closer.
                if (configuration.ShowMessageOptions.TimeoutMs is int timeoutMs && timeoutMs > 0)
                    new TimeoutCloser(this, timeoutMs);

                (configuration.ShowMessageOptions as ShowMessageOptions)?.BeforeNavigateAction?.Invoke(this);
            }

            // A token that is already cancelled runs this callback at once. The button methods are
            // queued with BeginOnUIThread because they change screen state and call TryClose.
            configuration.CancellationToken.Register(
                () =>
                {
                    // When asked for cancelling, translate it for respecting the required options.
                    switch (configuration.Options)
                    {
                        case BasicList.YesNo:
                            Execute.BeginOnUIThread(No);
                            break;
                        case BasicList.OkCancel:
                            Execute.BeginOnUIThread(Cancel);
                            break;
                        // Any other set, such as OK or ListBack, resolves to Ok on cancellation.
                        // For ListBack, this gives a non-null Ok result that Back would not give.
                        default:
                            Execute.BeginOnUIThread(Ok);
                            break;
                    }
                }
            );

            AttendantSession = attendantSession;
            TaskCompletionSource = new TaskCompletionSource<BasicOption?>();
        }

        protected override void OnInitialize()
        {
            // Play the auditory message for the customer, or raise an awaiting alert when an attendant is present
            base.OnInitialize();
            var newValue = AuditoryMessage;

            // The voice message plays only for a customer, and only when a message type was
            // configured.
            if (attendantSession == null && newValue.HasValue)
            {
                VoiceMessageHelper.PlayAndStopOnDeactivate(auditoryInformation, this, newValue.Value);
            }

            if (attendantSession != null)
            {
                // With an attendant present, an alert is raised instead of audio.
                alertService.Invoke(new Alert("MessageAwaiting", MultiLangStringFactory.Create("label.label.awaitingForAttendant"), DateTime.Now));
            }
        }

        protected override void OnActivate()
        {
            base.OnActivate();
            logger.InfoFormat("OnActivate: Message {0} {1} {2} {3}", Message, LocalizedMessageKey, GeneratedMessage, Options);

            // If is the attendant, must change the UI to its language, at least for receiving messages
            if (attendantSession != null)
            {
                // Read before ChangeLanguage runs, so it still holds the customer's culture.
                customerLanguage = TranslationSource.Instance.CurrentCulture?.Name.ToLower();
                var interfaceLanguage = TranslationSource.Instance.LoadInterfaceLanguage()?.Name.ToLower();

                // If no interface language loads, the UI stays in the customer's language and
                // customerLanguage is still captured.
                if (interfaceLanguage != null)
                {
                    ChangeLanguage.Execute(interfaceLanguage);
                }
            }

            // Subscribed on every activation but removed only on a closing deactivation.
            TranslationSource.Instance.PropertyChanged += RefreshGeneratedMessageValueOnLanguageChange;
        }

        /// <summary>Handles the handler's events while this message is open.</summary>
        public void AddCustomizableEventHandler(CustomizableEventHandler handler)
        {
            customizableEventHandlers.Add(handler);
            // Handlers stay registered with the event service until this screen closes.
            eventService.RegisterTemporaryEventHandler(handler);
        }

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);

            // A deactivation that does not close leaves the handlers, the subscription and the
            // session in place, and the task pending.
            if (!close)
            {
                return;
            }

            customizableEventHandlers.ForEach(eventService.UnregisterTemporaryEventHandler);
            TranslationSource.Instance.PropertyChanged -= RefreshGeneratedMessageValueOnLanguageChange;

            // Log activity if attendant present...
            if (attendantSession != null)
            {
                // For example, the key "msg.card", the message "Insert card" and a Yes response
                // produce "[msg.card][Insert card]:Yes)".
                var typedOption = Response.HasValue ? $"{Response.Value}" : "NONE";
                string extraData = $"[{LocalizedMessageKey?.Trim()}][{Message?.Trim()}]:{typedOption})";
                attendantService.LogActivity(attendantSession, new AttendantActivity(AttendantActivity.Type.Message, extraData));

                // The field is cleared directly rather than through AttendantSession, so no
                // property change is raised.
                attendantSession.Dispose();
                attendantSession = null;

                // Restore customer's language if previously changed by attendant
                if (!string.IsNullOrWhiteSpace(customerLanguage))
                {
                    ChangeLanguage.Execute(customerLanguage);
                }
            }

            logger.InfoFormat("Response {0}", Response);
            // Set last, so the handlers are unregistered and the language is restored before the
            // result becomes available.
            TaskCompletionSource.SetResult(Response);
        }

        /// <summary>
        /// Trigger an UI update when changing languages, as I<see cref="GeneratedMessage"/> may have been translated.
        /// </summary>
        private void RefreshGeneratedMessageValueOnLanguageChange(object sender, PropertyChangedEventArgs args)
        {
            // Any TranslationSource property change triggers this notification, not only culture
            // changes.
            NotifyOfPropertyChange(nameof(GeneratedMessageValue));
        }

        private IAttendantSession AttendantSession
        {
            get { return attendantSession; }
            set
            {
                // Assigning the same session again raises no notifications.
                if (Equals(value, attendantSession))
                    return;

                attendantSession = value;

                NotifyOfPropertyChange();
                NotifyOfPropertyChange(nameof(CanAccept));
            }
        }
    }
}
