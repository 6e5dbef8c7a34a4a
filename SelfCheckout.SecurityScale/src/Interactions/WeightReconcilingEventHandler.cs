/*
 * Shows and voices the customer's weight reconcile prompt. A begin event opens the customer panel
 * or updates it and plays its voice message, and an end event closes the panel and stops the
 * audio. Two subscriptions to the checkout state stream hide the panel when a state is left
 * because payment was requested. They show it again, from the last begin event kept, when a state
 * is left because payment was cancelled or the transaction closed. The begin and end adapter
 * handlers feed the two Handle overloads.
 */
using Caliburn.Micro;
using log4net;
using ILog = log4net.ILog;
using LogManager = log4net.LogManager;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Events;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.Utils;
using SelfCheckout.SecurityScale.Interfaces.Events;
using SelfCheckout.SecurityScale.Interfaces.Interactions;
using SelfCheckout.SecurityScale.ViewModels;
using System;
using System.Reactive.Linq;
using INavigationService = SelfCheckout.Engine.Services.Interfaces.INavigationService;

namespace SelfCheckout.SecurityScale.Interactions
{
    internal class WeightReconcilingEventHandler
    {
        /// <summary>
        /// The logger is named after the nested DisplayMessageController type, which is the only
        /// code here that writes to it.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(DisplayMessageController));
        private readonly object syncObject = new object();

        /// <summary>
        /// The begin event whose end has not arrived yet. It is kept so that EnableCustomerMessages
        /// can show it again, and the end event clears it.
        /// </summary>
        private WeightReconcileBeginEvent lastCustomerDisplayMessage;
        private bool disableDisplayMessageController;

        private readonly DisplayMessageController displayMessageController;
        private readonly AudioMessageController audioMessageController;


        public WeightReconcilingEventHandler(IObservable<ScoStateChange> scoStateService,
            INavigationService navigationService, Func<CustomerSecurityScalePanelViewModel> customerViewModelFactory,
            ICustomerAuditoryInformation auditoryInformation)
        {

            displayMessageController = new DisplayMessageController(navigationService, customerViewModelFactory);

            // Both subscriptions act only on deactivations, so the trigger that made the checkout
            // leave a state decides whether the display hides.
            scoStateService
                .Where(change => change is ScoStateDeactivation)
                .Subscribe(change =>
                {
                    // When payment is requested the panel closes, but lastCustomerDisplayMessage
                    // stays set so that it can be shown again later.
                    if (change.TransitionTrigger.Type == ScoStateTransitionTriggerType.PaymentRequested)
                    {
                        DisableCustomerMessages();
                    }
                });

            scoStateService
                .Where(change => change is ScoStateDeactivation)
                .Subscribe(change =>
                {
                    // Display comes back when payment is cancelled or the transaction is closed; a
                    // begin event still waiting for its end is shown again right away.
                    if(change.TransitionTrigger.Type == ScoStateTransitionTriggerType.PaymentCancelled ||
                        change.TransitionTrigger.IsTransactionClosedTrigger())
                    {
                        EnableCustomerMessages();
                    }
                });

            audioMessageController = new AudioMessageController(auditoryInformation);
        }

        /// <summary>
        /// The event is stored even while the display is hidden, so that enabling the display later
        /// shows it. Audio does not depend on the hide flag.
        /// </summary>
        public void Handle(WeightReconcileBeginEvent message)
        {
            lastCustomerDisplayMessage = message;
            if (!HideDisplayMessages)
            {
                displayMessageController.ShowMessage(message);
            }
            // AudioMessageController skips this call when the message equals the last one played,
            // so repeated begin events do not restart the voice.
            audioMessageController.PlayVoiceMessage(message.AuditoryMessage);
        }

        public void Handle(WeightReconcileEndEvent message)
        {
            // Clearing this first means a later EnableCustomerMessages has nothing to show again.
            lastCustomerDisplayMessage = null;
            displayMessageController.CloseMessage();
            audioMessageController.StopVoiceMessage();
        }

        private void DisableCustomerMessages()
        {
            // The flag is set before the panel closes, so that a begin event handled afterwards
            // stores its message but opens no panel.
            HideDisplayMessages = true;
            displayMessageController.CloseMessage();
        }

        private void EnableCustomerMessages()
        {
            HideDisplayMessages = false;
            if(lastCustomerDisplayMessage != null)
            {
                displayMessageController.ShowMessage(lastCustomerDisplayMessage);
            }
        }
    
        /// <summary>
        /// Reads and writes take syncObject, because the state stream callbacks and the Handle
        /// calls can set or read the flag.
        /// </summary>
        private bool HideDisplayMessages
        {
            get
            {
                lock (syncObject)
                {
                    return disableDisplayMessageController;
                }
            }
            set
            {
                lock (syncObject)
                {
                    disableDisplayMessageController = value;
                }
            }
        }

        /// <summary>
        /// Owns at most one customer panel at a time; customerViewModel is null whenever no panel
        /// is open.
        /// </summary>
        private class DisplayMessageController
        {
            private CustomerSecurityScalePanelViewModel customerViewModel;
            private readonly INavigationService navigationService;
            private readonly Func<CustomerSecurityScalePanelViewModel> customerViewModelFactory;

            public DisplayMessageController(INavigationService navigationService,
                Func<CustomerSecurityScalePanelViewModel> customerViewModelFactory)
            {

                this.navigationService = navigationService;
                this.customerViewModelFactory = customerViewModelFactory;
            }

            public void ShowMessage(WeightReconcileBeginEvent message)
            {
                // A panel is already open, so only its message is replaced, with no second
                // navigation.
                if (customerViewModel != null)
                {
                    UpdateCustomerScreen(message);
                    return;
                }

                // The timing only feeds the two debug log lines around the creation of the panel.
                var start = DateTime.Now;

                Log.Debug("EFFICIENCY-TEST: creating screen CustomerSecurityScalePanelViewModel");
                customerViewModel = CreateCustomerScreen(message);
                var duration = DateTime.Now - start;
                Log.Debug(String.Format("EFFICIENCY-TEST: created screen {0} after {1} seconds [{2} milliseconds]",
                                        "CustomerSecurityScalePanelViewModel", duration.TotalSeconds, duration.TotalMilliseconds));

                // Navigation is queued on the UI thread and runs later. The captured instance lets
                // it skip the navigation if CloseMessage or a newer panel has changed
                // customerViewModel by then. For example, with Show followed by Close before the
                // UI thread runs, the field is null, the two no longer match and no navigation
                // happens.
                var createdViewModel = customerViewModel;
                Execute.BeginOnUIThread(() =>
                {
                    if (customerViewModel == createdViewModel)
                    {
                        navigationService.NavigateTo(createdViewModel);
                    }
                });
            }

            public void CloseMessage()
            {
                if (customerViewModel != null)
                {
                    // The field is set to null only after the UI-thread call that closes the
                    // panel, so the lambda still sees the panel it has to close.
                    Execute.OnUIThread(() => customerViewModel.TryClose());
                    customerViewModel = null;
                }
            }

            private void UpdateCustomerScreen(WeightReconcileBeginEvent @event)
            {
                customerViewModel.Message = CreateDisplayMessage(@event);
            }

            private CustomerSecurityScalePanelViewModel CreateCustomerScreen(WeightReconcileBeginEvent @event)
            {
                var viewModel = customerViewModelFactory();
                viewModel.Message = CreateDisplayMessage(@event);
                return viewModel;
            }

            /// <summary>
            /// Copies the article, its weight and quantity, the message and its arguments from the
            /// event into a new value. Both creating a panel and updating one use it.
            /// </summary>
            private CustomerSecurityScalePanelViewModel.DisplayMessage CreateDisplayMessage(WeightReconcileBeginEvent @event)
            {
                return new CustomerSecurityScalePanelViewModel.DisplayMessage
                {
                    Article = @event.Article,
                    ArticleWeight = @event.ArticleWeight,
                    ArticleQuantity = @event.ArticleQuantity,
                    Message = @event.Message,
                    MessageArgs = (object[])@event.MessageArgs
                };
            }
        }

        /// <summary>
        /// Forwards auditory messages to a VoiceMessagePlayer and remembers the last one, so that
        /// the same message is not started twice in a row.
        /// </summary>
        private class AudioMessageController
        {
            private readonly Engine.Utils.VoiceMessagePlayer voiceMessagePlayer;
            /// <summary>
            /// The last message passed to the player; it is null before the first play and after
            /// each stop.
            /// </summary>
            private AuditoryInformationType? lastVoiceMessage;

            public AudioMessageController(ICustomerAuditoryInformation auditoryInformation)
            {
                voiceMessagePlayer = new VoiceMessagePlayer(auditoryInformation);
            }

            public void PlayVoiceMessage(AuditoryInformationType? message)
            {
                // Because lastVoiceMessage starts as null, a null message right at the start or
                // right after a stop is skipped as well.
                if (message == lastVoiceMessage)
                {
                   return;
                }
                voiceMessagePlayer.Play(message);
                lastVoiceMessage = message;
            }

            public void StopVoiceMessage()
            {
                // Resetting this lets the next begin event play again, even when its message is
                // the same as the one just stopped.
                lastVoiceMessage = null;
                voiceMessagePlayer.Stop();
            }
        }
    }
}
