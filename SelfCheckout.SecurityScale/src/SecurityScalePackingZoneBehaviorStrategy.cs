/*
 * Routes each packing-zone callback from the checkout state dispatcher to its own nested handler,
 * and every handler works on the same scale context and scale service. When attended mode is off,
 * the workstation-open, transaction-finish, add and remove handlers subscribe to the registration
 * guard and store the returned handle in the context. Each of them disposes that handle itself
 * when no scale work follows. Otherwise the handle stays set in the context after the handler
 * returns. Opening a transaction first tares the scale, waiting for it to be emptied, and only
 * then signals the service. Abandoning an add looks up the newest weighing event to find the
 * request to cancel.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using Core.Multithreading;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.CashRegister.Messages;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.SecurityScale.Configurations;
using SelfCheckout.SecurityScale.Helpers;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Entities;
using SelfCheckout.SecurityScale.Interfaces.Events;
using Decimal3 = Core.Types.Decimal3;
using SecurityScaleMeasures = SelfCheckout.SecurityScale.Measures;

namespace SelfCheckout.SecurityScale
{
    /// <summary>
    /// Provides necessary operations to execute path associated with packing zone
    /// behaviors.
    /// </summary>
    internal class SecurityScalePackingZoneBehaviorStrategy : IPackingZoneBehaviorStrategy
    {
        /// <summary>
        /// Each handler is built once in the constructor and reused for every callback. The
        /// strategy keeps no other state of its own.
        /// </summary>
        private readonly WorkstationOpenEventHandler openWorkstationHandler;
        private readonly ReceiptTransactionOpenedEventHandler openTransactionHandler;
        private readonly ReceiptTransactionFinishedEventHandler finishTransactionHandler;
        private readonly ReceiptTransactionArticleAddedEventHandler addArticleHandler;
        private readonly ReceiptTransactionArticleRemovedEventHandler removeArticleHandler;
        private readonly ReceiptTransactionArticleAddAbandonedEventHandler abandonAddArticleHandler;

        /// <summary>
        /// All handlers get the same context and service instances, so the signaler handles they
        /// write to the context are shared state among them.
        /// </summary>
        public SecurityScalePackingZoneBehaviorStrategy(
            ISecurityScaleContext securityScaleContext,
            IEventAggregator eventAggregator,
            IModalDialogService dialogService,
            ISecurityScaleService securityScaleService)
        {
            openTransactionHandler = new ReceiptTransactionOpenedEventHandler(
                securityScaleService, dialogService);
            finishTransactionHandler = new ReceiptTransactionFinishedEventHandler(
                securityScaleContext);
            addArticleHandler = new ReceiptTransactionArticleAddedEventHandler(
                securityScaleContext, securityScaleService);
            removeArticleHandler = new ReceiptTransactionArticleRemovedEventHandler(
                securityScaleContext, securityScaleService, eventAggregator);
            abandonAddArticleHandler = new ReceiptTransactionArticleAddAbandonedEventHandler(securityScaleService);
            openWorkstationHandler = new WorkstationOpenEventHandler(
                securityScaleContext, securityScaleService, dialogService);
        }

        public void OnWorkstationOpened(
            IScoStateProcessingRegistrationGuard stageProcessingRegistrator,
            GenericScoStateTransitionTrigger transitionTrigger)
        {
            // Only the registration guard is passed on; the transition trigger is not used here.
            openWorkstationHandler.Handle(stageProcessingRegistrator);
        }

        public void OnTransactionOpened(
            IScoStateProcessingRegistrationGuard stageProcessingRegistrator,
            GenericScoStateTransitionTrigger transitionTrigger)
        {
            // Only the trigger type is used. It tells a transaction that starts with items already
            // on the receipt apart from one that starts empty.
            openTransactionHandler.Handle(transitionTrigger.Type);
        }

        public void OnTransactionFinished(
            IScoStateProcessingRegistrationGuard stageProcessingRegistrator,
            GenericScoStateTransitionTrigger transitionTrigger)
        {
            finishTransactionHandler.Handle(stageProcessingRegistrator);
        }

        public void OnAddArticle(
            IScoStateProcessingRegistrationGuard stageProcessingRegistrator,
            TransactionArticleAddedScoStateTransitionTrigger transitionTrigger)
        {
            addArticleHandler.Handle(stageProcessingRegistrator, transitionTrigger);
        }

        public void OnAbandonAddArticle(
            IScoStateProcessingRegistrationGuard stageProcessingRegistrator,
            TransactionArticleRemovedScoStateTransitionTrigger transitionTrigger)
        {
            // Neither argument is used. The handler finds the add request to abandon in the
            // service's event history.
            abandonAddArticleHandler.Handle();
        }

        public void OnRemoveArticle(
            IScoStateProcessingRegistrationGuard stageProcessingRegistrator,
            TransactionArticleRemovedScoStateTransitionTrigger transitionTrigger)
        {
            removeArticleHandler.Handle(stageProcessingRegistrator, transitionTrigger);
        }

        /// <summary>
        /// Provides necessary operations to handle situation when the new transaction is open.
        /// Transition driven by IWorkstation state.
        /// </summary>
        private class ReceiptTransactionOpenedEventHandler
        {
            private readonly ISecurityScaleService securityScaleService;
            private readonly IModalDialogService dialogService;

            public ReceiptTransactionOpenedEventHandler(
                ISecurityScaleService securityScaleService,
                IModalDialogService dialogService)
            {
                this.securityScaleService = securityScaleService;
                this.dialogService = dialogService;
            }

            /// <summary>
            /// Taring runs first and can block while it waits for the scale. So the service gets
            /// the new-transaction signal only after the quick tare or the emergency tare path has
            /// finished.
            /// </summary>
            public void Handle(ScoStateTransitionTriggerType transitionTriggerType)
            {
                QuickTare();

                if (transitionTriggerType == ScoStateTransitionTriggerType.TransactionOpenedWithNonEmptyReceipt)
                {
                    securityScaleService.SignalNewTransactionWithInitialBasket();
                }
                else
                {
                    securityScaleService.SignalNewTransaction();
                }
            }

            /// <summary>
            /// Waits for the scale to read empty, then does a quick tare. If the scale never reads
            /// empty, it falls back to the emergency tare.
            /// </summary>
            private void QuickTare()
            {
                if (!SecurityScaleConfiguration.Instance.TareScaleBeforeEveryTransaction) return;

                var result = false;
                var calls = 0;
                // If the weight is already at or below the empty limit, there is no wait and
                // result is set straight away.
                if (securityScaleService.ScaleRealWeight > SecurityScaleConfiguration.Instance.EmptyScaleLimitInGrams)
                {
                    // The status screen stays open for the whole polling loop. It closes when the
                    // using block exits, whether through success, timeout or shutdown.
                    using (dialogService.OpenStatusScreen(
                        MessageText.Resource(
                            "SecurityScaleMessage.CheckItemMonitoringState.ScalesNotEmpty")))
                    {
                        // The loop also ends when the thread manager stops running. Result then
                        // stays false, so the emergency tare path runs.
                        while (ThreadManager.Instance.IsRunning)
                        {
                            calls++;
                            // Each pass sleeps 500 ms and then re-reads the weight before
                            // comparing it with the limit.
                            System.Threading.Thread.Sleep(500);
                            securityScaleService.ReadCurrentWeight();
                            if (securityScaleService.ScaleRealWeight <=
                                SecurityScaleConfiguration.Instance.EmptyScaleLimitInGrams)
                            {
                                result = true;
                                break;
                            }

                            // The budget is two polls per second. With a 10 second timeout,
                            // maxCalls is 20, and because the test is calls > maxCalls, the loop
                            // stops after the 21st failed read, which is about 10.5 seconds of
                            // sleep.
                            var maxCalls = 2 * SecurityScaleConfiguration.Instance.EmptyScaleWaitTimeoutInSeconds;
                            if (calls > maxCalls) break;
                        }
                    }
                }
                else
                {
                    result = true;
                }

                // A false result means the scale did not empty within the wait, or the loop was
                // stopped.
                if (result)
                {
                    securityScaleService.QuickTare();
                }
                else
                {
                    TareHelper.EmergencyTare(securityScaleService, dialogService);
                }
            }
        }

        /// <summary>
        /// Provides necessary operations to handle situation when new transaction is finished.
        /// Transition driven by IWorkstation state.
        /// </summary>
        private class ReceiptTransactionFinishedEventHandler
        {
            private readonly ISecurityScaleContext securityScaleContext;

            public ReceiptTransactionFinishedEventHandler(ISecurityScaleContext securityScaleContext)
            {
                this.securityScaleContext = securityScaleContext;
            }

            public void Handle(IScoStateProcessingRegistrationGuard stageProcessingRegistrator)
            {
                // Outside attended mode, the subscription handle is stored as the general
                // completion signaler. This handler does not dispose it, so it stays set when the
                // trigger below is fired.
                if (!stageProcessingRegistrator.ProcessingState.IsAttendedModeEnabled(out _))
                {
                    securityScaleContext.ScoStateTaskCompletionSignaler =
                        stageProcessingRegistrator.Subscribe(_ => { });
                }

                // Fires the ReceiptFinished trigger on the context and passes a receipt-clear
                // event along with it.
                securityScaleContext.Fire(
                    SecurityScaleStateTrigger.ReceiptFinished,
                    new SecurityScaleReceiptClearEvent());
            }
        }

        /// <summary>
        /// Provides necessary operations to handle situation when a position has been removed
        /// from the transaction. Transition driven by IReceiptProvider state.
        /// </summary>
        private class ReceiptTransactionArticleRemovedEventHandler
        {
            private readonly ISecurityScaleContext securityScaleContext;
            private readonly ISecurityScaleService service;
            private readonly IEventAggregator eventAggregator;

            public ReceiptTransactionArticleRemovedEventHandler(
                ISecurityScaleContext securityScaleContext,
                ISecurityScaleService service,
                IEventAggregator eventAggregator)
            {
                this.securityScaleContext = securityScaleContext;
                this.service = service;
                this.eventAggregator = eventAggregator;
            }

            public void Handle(
                IScoStateProcessingRegistrationGuard stageProcessingRegistrator,
                TransactionArticleRemovedScoStateTransitionTrigger transitionTrigger)
            {
                if (!stageProcessingRegistrator.ProcessingState.IsAttendedModeEnabled(out _))
                {
                    // Removal uses its own signaler slot, so it does not overwrite the handle
                    // stored by the add or workstation handlers.
                    securityScaleContext.ScoStateRemoveTaskCompletionSignaler =
                        stageProcessingRegistrator.Subscribe(_ => { });
                }

                // The measurement covers the qualification check and, when one is needed, the
                // removal signal. EndMeasure is called on both exit paths.
                var itemRemovalMeasurer = new SecurityScaleMeasures.WithdrawnItemPerformanceIndicatorNotifier(eventAggregator);
                itemRemovalMeasurer.StartMeasure();

                // When the removed positions need no scale check, the removal handle is released
                // at once. The null-conditional covers the case where the slot was never set.
                if (!QualifiersHelper.IsSecurityScaleCheckRequiredOnRemove(transitionTrigger.RemovedPositions))
                {
                    securityScaleContext.ScoStateRemoveTaskCompletionSignaler?.Dispose();
                    itemRemovalMeasurer.EndMeasure();
                    return;
                }

                // Each removed position becomes an item holding its article, PLU and quantity,
                // with the quantity converted from its storage form. The removal reason is an
                // empty string, and the removal handle is left set in the context.
                service.SignalItemRemoval(new SignalItemRemovalRequest
                {
                    RemovedItems = transitionTrigger.RemovedPositions
                        .Select(
                            rpd => new SignalItemRemovalRequest.Item(
                                rpd.Article,
                                rpd.Plu,
                                Decimal3.FromDBStorageType(rpd.Quantity))
                        ).ToList(),
                    RemovalReason = string.Empty
                });
                itemRemovalMeasurer.EndMeasure();
            }
        }

        /// <summary>
        /// Provides necessary operations to handle situation when a position has been added
        /// to the transaction. Transition driven by IReceiptProvider state.
        /// </summary>
        private class ReceiptTransactionArticleAddedEventHandler
        {
            private readonly ISecurityScaleContext securityScaleContext;
            private readonly ISecurityScaleService service;

            public ReceiptTransactionArticleAddedEventHandler(
                ISecurityScaleContext securityScaleContext,
                ISecurityScaleService service)
            {
                this.securityScaleContext = securityScaleContext;
                this.service = service;
            }

            public void Handle(
                IScoStateProcessingRegistrationGuard stageProcessingRegistrator,
                TransactionArticleAddedScoStateTransitionTrigger transitionTrigger)
            {
                if (!stageProcessingRegistrator.ProcessingState.IsAttendedModeEnabled(out _))
                {
                    securityScaleContext.ScoStateAddTaskCompletionSignaler =
                        stageProcessingRegistrator.Subscribe(_ => { });
                }

                // Only the first added position decides whether a scale check is needed, even
                // though the request below carries all of them. Indexing an empty AddedPositions
                // list throws here.
                var position = transitionTrigger.AddedPositions[0];
                if (!QualifiersHelper.IsSecurityScaleCheckRequiredOnAdd(position.Type, position.Article))
                {
                    // When no check is needed, the add handle is released at once. Otherwise it
                    // stays set in the context after the add is signalled.
                    securityScaleContext.ScoStateAddTaskCompletionSignaler?.Dispose();
                    return;
                }

                // The request carries every added position together with the PLU input mode and
                // the weighed article data taken from the trigger.
                service.SignalItemAdd(new SignalItemAddRequest(
                    transitionTrigger.AddedPositions,
                    transitionTrigger.PluInputMode,
                    transitionTrigger.WeighedArticleData
                ));
            }
        }

        /// <summary>
        /// Provides necessary operations to handle situation when article adding is abandoned.
        /// </summary>
        private class ReceiptTransactionArticleAddAbandonedEventHandler
        {
            private readonly ISecurityScaleService service;

            public ReceiptTransactionArticleAddAbandonedEventHandler(ISecurityScaleService service)
            {
                this.service = service;
            }

            public void Handle()
            {
                // Walks the event history from the newest entry backwards and takes the first
                // weighing event. First throws InvalidOperationException if the history holds no
                // weighing event.
                var lastWeighingEvent = service.EventHistory.Reverse()
                    .First(eh => eh is SecurityScaleWeighingEvent);
                // The cast matches the type test in the predicate above. The add request recorded
                // with that weighing event is the one that gets abandoned.
                service.SignalAbandonItemAdd(((SecurityScaleWeighingEvent)lastWeighingEvent).AddRequest);
            }
        }

        private class WorkstationOpenEventHandler
        {
            private readonly ISecurityScaleContext securityScaleContext;
            private readonly ISecurityScaleService service;
            private readonly IModalDialogService dialogService;

            public WorkstationOpenEventHandler( ISecurityScaleContext securityScaleContext,
                ISecurityScaleService service,
                IModalDialogService dialogService)
            {
                this.securityScaleContext = securityScaleContext;
                this.service = service;
                this.dialogService = dialogService;
            }

            public void Handle(IScoStateProcessingRegistrationGuard stageProcessingRegistrator)
            {
                // Outside attended mode, the handle is stored as the general completion signaler.
                // Every path that returns normally disposes it: right away when no tare prompt is
                // configured, or after the prompt and any tare.
                if (!stageProcessingRegistrator.ProcessingState.IsAttendedModeEnabled(out _))
                {
                    securityScaleContext.ScoStateTaskCompletionSignaler =
                        stageProcessingRegistrator.Subscribe(_ => { });
                }

                // The reset happens before the tare question, so an attendant-confirmed tare runs
                // on a freshly reset scale.
                if (SecurityScaleConfiguration.Instance.ResetScaleOnLineOpen)
                    service.ResetScale();

                if (!SecurityScaleConfiguration.Instance.AskForTareAfterLineOpened) {
                    securityScaleContext.ScoStateTaskCompletionSignaler?.Dispose();
                    return;
                }

                // Result blocks the calling thread until the attendant answers. A No answer or a
                // null result skips the tare, and only Yes leads to TareHelper.Tare.
                var result = AskForTare().Result;
                if(result ==  ConfirmResult.Yes)
                {
                    TareHelper.Tare(service,dialogService);
                }

                securityScaleContext.ScoStateTaskCompletionSignaler?.Dispose();
            }

            /// <summary>
            /// Sends a Yes/No confirmation to the attendant, not the customer, asking whether to
            /// tare the scales before the line opens.
            /// </summary>
            private Task<ConfirmResult?> AskForTare()
            {
                return dialogService.ConfirmMessage(
                    MessageText.Resource("SecurityScaleMessage.ScalesTareBeforeOpenLineQuestion"),
                    Recipient.Attendant,
                    ConfirmType.YesNo);
            }
        }
    }
}
