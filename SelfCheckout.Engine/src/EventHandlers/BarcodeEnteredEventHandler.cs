/*
 * Routes each scanned barcode either to registered custom handlers or to the article service,
 * which adds it to the receipt. Custom handlers are tried in ascending priority order, and the
 * first one that returns true consumes the barcode. While the till is still awaiting a customer,
 * the barcode is parked in barcodeEnteredEventContext and a transaction-opened transition is
 * requested. A subscription to the state stream then adds the parked article once the processing
 * state is entered through that trigger. Handle calls StopAwaiting on the event after success or
 * after a caught error.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Threading.Tasks;
using SelfCheckout.CashRegister;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.CashRegister.Messages;
using SelfCheckout.CashRegister.Requests;
using SelfCheckout.Engine.Events;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Events;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Base.Interfaces;
using log4net;

namespace SelfCheckout.Engine.EventHandlers
{
    public class BarcodeEnteredEventHandler : IEventHandler
    {
        private readonly IArticlesService articlesService;
        private readonly IModalDialogService dialogService;
        private readonly IScoStateService scoStateService;
        private readonly ITaskExecutor taskExecutor;
        /// <summary>
        /// Keys are int priorities, which SortedList keeps in ascending order. Each value is a list
        /// of the handlers for that priority, in registration order.
        /// </summary>
        private readonly SortedList customHandlers;
        /// <summary>
        /// Holds at most one barcode waiting for a transaction to open; a second scan that arrives
        /// before then overwrites it.
        /// </summary>
        private BarcodeEnteredEventContext barcodeEnteredEventContext;
        private readonly ILog logger = LogManager.GetLogger(typeof(BarcodeEnteredEventHandler));

        public BarcodeEnteredEventHandler(IArticlesService articlesService, IModalDialogService dialogService,
            IScoStateService scoStateService, ITaskExecutor taskExecutor)
        {
            this.articlesService = articlesService;
            this.dialogService = dialogService;
            this.scoStateService = scoStateService;
            this.taskExecutor = taskExecutor;
            // The state service is observed as a stream; only entering ScoStateProcessing through
            // a transaction-opened trigger releases the parked barcode.
            scoStateService.AsObservable().Where(
                    stateChange =>
                        stateChange is ScoStateProcessing && stateChange.TransitionTrigger.IsTransactionOpenedTrigger())
                .Subscribe( stateChange =>
                {                    
                    AddEnqueuedArticle();
                });

            customHandlers = new SortedList();
        }

        public async void Handle(IEvent eventToHandle, Action setBusyAction, Action setIdleAction)
        {
            if (eventToHandle is BarcodeEnteredEvent barcodeEvent)
            {
                try
                {
                    await HandleBarcode(barcodeEvent, setBusyAction, setIdleAction);
                }
                catch (Exception e)
                {
                    logger.Debug($"Error while handling barcode:\n{e}");
                    // The full exception text goes to the attendant, not to the customer.
                    await dialogService.ShowInformation(MessageText.ResourceAndLiteral("ScoMessage.CommunicationError", $"{e}"), Recipient.Attendant);                    
                }

                barcodeEvent.StopAwaiting();
                logger.Debug("Barcode event handled");
            }
            else
            {
                logger.Debug("Received incorrect barcode event");
            }
        }

        private async Task HandleBarcode(BarcodeEnteredEvent barcodeEvent, Action setBusyAction, Action setIdleAction)
        {
            // Null, empty or whitespace-only codes are logged and dropped without reaching any
            // handler.
            if (!string.IsNullOrWhiteSpace(barcodeEvent.Barcode.Code))
            {
                // Example: a handler registered with priority 1 runs before one registered with
                // priority 10, because SortedList enumerates its keys in ascending order.
                foreach (IList handlersForPriority in customHandlers.Values)
                {
                    foreach (Func<BarcodeEnteredEvent, Action, Action, bool> customBarcodeHandler in
                        handlersForPriority)
                    {
                        if (customBarcodeHandler(barcodeEvent, setBusyAction, setIdleAction))
                        {
                            logger.Debug("Barcode handled by " + customBarcodeHandler.GetType().Name);
                            return;
                        }
                    }
                }

                logger.Debug("Adding article to receipt");
                await AddArticle(barcodeEvent, setBusyAction, setIdleAction);
            }
            else
            {
                logger.Debug("Received empty barcode");
            }
        }

        private async Task AddArticle(BarcodeEnteredEvent barcodeEvent, Action setBusyAction, Action setIdleAction)
        {
            // In AwaitingCustomer the article is not added directly. The context is stored before
            // the transition is requested, so the state subscription finds it when it fires, even
            // if the transition fires at once.
            if (scoStateService.CurrentState.Type == ScoStateType.AwaitingCustomer)
            {
                await taskExecutor.ExecuteAsync(async () =>
                {
                    logger.Debug("Transition from AwaitingCustomer state");
                    barcodeEnteredEventContext = new BarcodeEnteredEventContext(barcodeEvent, setBusyAction, setIdleAction);
                    scoStateService.RequestTransition(ScoStateTransitionTriggerType.TransactionOpened);
                    await barcodeEvent.GetAwaiter();
                });

            }
            else
            {
                logger.Debug("Adding article through service");
                await articlesService.AddArticle(barcodeEvent.Barcode, setBusyAction, setIdleAction);
            }
        }

        private void AddEnqueuedArticle()
        {
            logger.Debug("Adding enqueued article");

            if (barcodeEnteredEventContext == null)
            {
                logger.Debug("Barcode context is empty");
                return;
            }

            // The context is copied and the field cleared before the task starts. This way a later
            // state change cannot add the same barcode twice, and a new scan can park its own
            // context.
            var localAddLoyaltyCardContext = new BarcodeEnteredEventContext(barcodeEnteredEventContext.BarcodeEnteredEvent, barcodeEnteredEventContext.BusyAction, barcodeEnteredEventContext.IdleAction);
            barcodeEnteredEventContext = null;

            logger.Debug("Adding article in task");
            // Task.Run is not awaited, so the state subscription callback returns without waiting
            // for the article to be added.
            Task.Run(async () =>
            {
                try
                {
                    await articlesService.AddArticle(localAddLoyaltyCardContext.BarcodeEnteredEvent.Barcode, localAddLoyaltyCardContext.BusyAction, localAddLoyaltyCardContext.IdleAction);
                }
                catch (Exception e)
                {
                    logger.Error($"Error while adding article in task\n{e}");
                    await dialogService.ShowInformation(MessageText.Literal(e.Message), Recipient.Attendant);
                }
            });
        }

        public void RegisterCustomBarcodeHandler(Func<BarcodeEnteredEvent, Action, Action, bool> customBarcodeHandler, int priority)
        {
            IList list;

            // The first handler for a priority creates its list and later ones append to it.
            // Nothing prevents the same delegate from being added twice, in which case it runs
            // twice.
            if (customHandlers.ContainsKey(priority))
            {
                list = (IList)customHandlers[priority];
            }
            else
            {
                list = new List<Func<BarcodeEnteredEvent, Action, Action, bool>>();
                customHandlers[priority] = list;
            }

            list.Add(customBarcodeHandler);
        }

        public Type EventType => typeof(BarcodeEnteredEvent);

        private class BarcodeEnteredEventContext
        {
            public BarcodeEnteredEvent BarcodeEnteredEvent{ get; }
            public Action BusyAction { get; }
            public Action IdleAction { get; }

            public BarcodeEnteredEventContext(BarcodeEnteredEvent barcodeEnteredEvent, Action busyAction, Action idleAction)
            {
                BarcodeEnteredEvent = barcodeEnteredEvent;
                BusyAction = busyAction;
                IdleAction = idleAction;
            }
        }
    }
}
