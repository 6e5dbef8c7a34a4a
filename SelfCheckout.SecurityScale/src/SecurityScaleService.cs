/*
 * Wraps a weighing controller and a shared security-scale context behind the service interface
 * used by the self-checkout application. Each public request runs through
 * ExecuteSecurityScaleRequestInSafeMode. That method sends device errors to a nested guard, which
 * reports only repeated failures, and sends other exceptions straight to the context's
 * unexpected-error handler. Transaction and item signals become triggers fired into the context,
 * which also holds the event history that observers receive through the Subscribe overloads. After
 * the controller's first notification, a nested invoker starts a background loop that probes for
 * weight changes once a second.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using Caliburn.Micro;
using log4net;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.CashRegister;
using SelfCheckout.CashRegister.Requests;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Notifications;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.SecurityScale.Configurations;
using SelfCheckout.SecurityScale.Interactions;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Controllers;
using SelfCheckout.SecurityScale.Interfaces.Controllers.Entities;
using SelfCheckout.SecurityScale.Interfaces.Entities;
using SelfCheckout.SecurityScale.Interfaces.Events;
using SecurityScaleEvent = SelfCheckout.SecurityScale.Interfaces.Events.SecurityScaleEvent;


namespace SelfCheckout.SecurityScale
{
    /// <summary>
    ///     Implementation of <see cref="ISecurityScaleService" />
    /// </summary>
    internal class SecurityScaleService : ISecurityScaleService
    {
        /// <summary>
        /// Publishes the service itself whenever the context reports a change, so subscribers
        /// re-read the properties of this instance rather than receiving a payload.
        /// </summary>
        private readonly Subject<ISecurityScaleService> eventHistoryChangeObservers = new Subject<ISecurityScaleService>();

        /// <summary>
        /// Forwards each event the context emits; it is fed by the constructor's subscription.
        /// </summary>
        private readonly Subject<SecurityScaleEvent> eventHistoryObservers = new Subject<SecurityScaleEvent>();

        /// <summary>
        /// Taken only by ProbeForWeightChange, so the background probe loop and a direct call
        /// cannot probe the controller at the same time.
        /// </summary>
        private readonly object syncObject = new object();
        private readonly IWeighingController weighingController;
        private readonly ISecurityScaleContext securityScaleContext;
        private readonly LorleRelRegisterService cashRegisterService;
        /// <summary>
        /// Set by SignalCustomerOwnBag and read by ConfirmCustomerOwnBag and RejectCustomerOwnBag;
        /// it stays null until the first own-bag signal.
        /// </summary>
        private SecurityScaleCustomerOwnBagEvent customerOwnBagEvent;

        private readonly SecurityScaleDeviceErrorGuard deviceErrorGuard;
        private readonly SecurityScaleCheckInvoker checkInvoker;
        public bool LastTransactionFinishedSmoothly => securityScaleContext.Transaction.PreviousTransactionFinishedSmoothly;

        public int ScaleRealWeight => securityScaleContext.ScaleRealWeight;

        public int CustomerOwnBagWeight => securityScaleContext.Transaction.CustomerOwnBagWeight;

        public IEnumerable<SecurityScaleEvent> EventHistory => securityScaleContext.Transaction.GetHistory();

        /// <summary>
        /// A transaction counts as pending exactly while the context's transaction holds a basket.
        /// </summary>
        public bool IsPendingTransaction => securityScaleContext.Transaction.Basket != null; 

        public IDisposable Subscribe(IObserver<ISecurityScaleService> observer)
        {
            return eventHistoryChangeObservers.Subscribe(observer);
        }

        public IDisposable Subscribe(IObserver<SecurityScaleEvent> observer)
        {
            return eventHistoryObservers.Subscribe(observer);
        }

        /// <summary>
        /// Status-builder subscriptions go straight to the context; the service adds nothing to
        /// that stream.
        /// </summary>
        public IDisposable Subscribe(IObserver<Action<IScoStatusBuilder>> observer)
        {
            return securityScaleContext.Subscribe(observer);
        }

        public SecurityScaleService(
            IWeighingController weighingController, 
            ISecurityScaleContext securityScaleContext,
            LorleRelRegisterService cashRegisterService, 
            IEventService eventService, 
            ITaskExecutor taskExecutor)
        {
            this.weighingController = weighingController;
            this.securityScaleContext = securityScaleContext;
            this.cashRegisterService = cashRegisterService;

            eventService.RegisterNotificationHandler(new SecurityAlterationRequestHandler(this));
            deviceErrorGuard = new SecurityScaleDeviceErrorGuard(this);
            checkInvoker = new SecurityScaleCheckInvoker(taskExecutor, this);
            // Any notification from the controller asks the invoker to start the probe loop; once
            // the loop task is stored, later notifications do nothing.
            weighingController.Subscribe((IWeighingController data) =>
            {
                checkInvoker.StartIfNeeded();
            });

            securityScaleContext.Subscribe((ISecurityScaleContext data) =>
            {
                eventHistoryChangeObservers.OnNext(this);
            });

            securityScaleContext.Subscribe((SecurityScaleEvent data) =>
            {
                eventHistoryObservers.OnNext(data);
            });
        }

        public void ProbeForWeightChange()
        {
            lock (syncObject)
            {
                // Runs under the lock and passes the context so the controller can compare the new
                // reading against it.
                ExecuteSecurityScaleRequestInSafeMode(() => { weighingController.ProbeForWeightChange(securityScaleContext); });
            }
        }

        /// <summary>
        /// Signal from SCO that a new transaction has started
        /// </summary>
        public void SignalNewTransaction()
        {
            ExecuteSecurityScaleRequestInSafeMode(() =>
            {
                weighingController.StartTransaction();
                
                // A plain start reconciles immediately, whereas the initial-basket variant fires
                // InitialBasketAcceptanceRequired so the basket must be accepted first.
                Fire(SecurityScaleStateTrigger.WeightReconciled, new SecurityScaleTransactionStartEvent());
            });
        }

        /// <summary>
        /// Signal from SCO that a new transaction with an initial basket has started
        /// </summary>
        public void SignalNewTransactionWithInitialBasket()
        {
            ExecuteSecurityScaleRequestInSafeMode(() =>
            {
                weighingController.StartTransaction();

                Fire(SecurityScaleStateTrigger.InitialBasketAcceptanceRequired, new SecurityScaleTransactionStartWithInitialBasketEvent());
            });
        }

        /// <summary>
        /// Signal from SCO that a customer has placed an own bag on the scale
        /// </summary>
        public void SignalCustomerOwnBag()
        {
            ExecuteSecurityScaleRequestInSafeMode(() =>
            {
                var readWeightResult = weighingController.GetCurrentWeight();

                // Takes the current reading as the bag weight and pairs it with the configured
                // maximum bag weight.
                customerOwnBagEvent = new SecurityScaleCustomerOwnBagEvent(readWeightResult.Weight, SecurityScaleConfiguration.Instance.CustomerOwnBag.MaxBagWeight);

                securityScaleContext.UpdateEventHistory(customerOwnBagEvent);

                // Within the limit the bag is accepted at once: the confirmation is recorded, the
                // scale weight is confirmed, the context is reconciled and, if the register has no
                // receipt yet, a register transaction is opened. When the limit is exceeded, only
                // the own-bag event is recorded, and ConfirmCustomerOwnBag or RejectCustomerOwnBag
                // decides later.
                if (!customerOwnBagEvent.IsMaxBagWeightExceeded)
                {
                    var customerOwnBagConfirmedEvent = new SecurityScaleCustomerOwnBagConfirmedEvent(customerOwnBagEvent.OwnBagWeight);

                    securityScaleContext.UpdateEventHistory(customerOwnBagConfirmedEvent);

                    weighingController.ConfirmScalesWeight();

                    securityScaleContext.SignalWeightReconciled();

                    if (cashRegisterService.Receipt == null)
                    {
                        cashRegisterService.OpenTransaction(new OpenTransactionRequest());
                    }
                }
            });
        }

        /// <summary>
        /// Repeats the acceptance steps of the automatic path but does not open a register
        /// transaction. It requires SignalCustomerOwnBag to have run first; with the field still
        /// null the access throws, and the generic catch reports it as an unexpected error.
        /// </summary>
        public void ConfirmCustomerOwnBag()
        {
            ExecuteSecurityScaleRequestInSafeMode(() =>
            {
                var customerOwnBagConfirmedEvent = new SecurityScaleCustomerOwnBagConfirmedEvent(customerOwnBagEvent.OwnBagWeight);

                securityScaleContext.UpdateEventHistory(customerOwnBagConfirmedEvent);

                weighingController.ConfirmScalesWeight();

                securityScaleContext.SignalWeightReconciled();
            });
        }

        /// <summary>
        /// Only records the rejection; the scale weight and reconciliation state are left
        /// untouched.
        /// </summary>
        public void RejectCustomerOwnBag()
        {
            ExecuteSecurityScaleRequestInSafeMode(() =>
            {
                securityScaleContext.UpdateEventHistory(
                    new SecurityScaleCustomerOwnBagRejectedEvent(customerOwnBagEvent.OwnBagWeight));
            });
        }

        /// <summary>
        /// Weight confirmation request.
        /// </summary>
        public void ConfirmWeight()
        {
            ExecuteSecurityScaleRequestInSafeMode(() =>
            {
                weighingController.ConfirmWeight(securityScaleContext);
            });
        }

        /// <summary>
        /// SCO application calls this method to notify SecurityScaleService that 
        /// Item adding was abandoned.
        /// Service records corresponding event.
        /// </summary>
        public void SignalAbandonItemAdd(SignalItemAddRequest @event)
        {
            // While the context already flags an abandoned add, no further abandon event is
            // recorded.
            if (securityScaleContext.AbandonedAddItem)
            {
                return;
            }

            ExecuteSecurityScaleRequestInSafeMode(() =>
            {
                securityScaleContext.UpdateEventHistory(new SecurityScaleAbandonReceiptAddItemEvent(@event));
            });
        }

        /// <summary>
        /// Acquires and processes scale weight to net mode (TARE).
        /// After this operation is performed, <see cref="SignalItemAdd(SignalItemAddRequest)" />
        /// or
        /// <see cref="SignalItemRemoval(SignalItemRemovalRequest)" /> to be called.
        /// </summary>
        public void Tare()
        {
            ExecuteSecurityScaleRequestInSafeMode(() =>
            {
                var tareResult = weighingController.Tare(1);

                // A failed tare is recorded as a general error event carrying the joined error
                // text, and a successful one records the tare weight; statistics are refreshed in
                // both cases.
                securityScaleContext.UpdateEventHistory(tareResult.OperationState != OperationResult.OperationStateType.Success
                    ? (SecurityScaleEvent) new SecurityScaleErrorGeneralEvent(
                        ErrorsHelper.GetAsString(tareResult.Errors))
                    : new SecurityScaleTareEvent(tareResult.Weight));

                securityScaleContext.UpdateWeightStatistics();
            });
        }

        /// <summary>
        /// Acquires and processes scale weight to net mode (TARE), but does NOT changes TARE weight.
        /// After this operation is performed, <see cref="SignalItemAdd(SignalItemAddRequest)" />
        /// or
        /// <see cref="SignalItemRemoval(SignalItemRemovalRequest)" /> to be called.
        /// </summary>
        public void QuickTare()
        {
            ExecuteSecurityScaleRequestInSafeMode(() =>
            {
                // Differs from Tare only in the argument handed to the controller.
                var tareResult = weighingController.Tare(0);

                securityScaleContext.UpdateEventHistory(tareResult.OperationState != OperationResult.OperationStateType.Success
                    ? (SecurityScaleEvent)new SecurityScaleErrorGeneralEvent(
                        ErrorsHelper.GetAsString(tareResult.Errors))
                    : new SecurityScaleTareEvent(tareResult.Weight));

                securityScaleContext.UpdateWeightStatistics();
            });
        }

        public int GetCurrentWeight()
        {
            // Seeded with the last known real weight, so a failed read returns that value instead
            // of failing the call.
            var result = securityScaleContext.ScaleRealWeight;
            ExecuteSecurityScaleRequestInSafeMode(() =>
            {
                var readWeightResult = weighingController.GetCurrentWeight();
                    result = readWeightResult.Weight;
            });

            return result;
        }

        public int GetCurrentBagScaleWeight()
        {
            // Stays 0 when the read fails, because errors are handled inside the wrapper rather
            // than thrown to the caller.
            var result = 0;
            ExecuteSecurityScaleRequestInSafeMode(() => { result = weighingController.GetCurrentBagScaleWeight(securityScaleContext.Transaction.Basket).Weight; });

            return result;
        }

        public void ReadCurrentWeight()
        {
            ExecuteSecurityScaleRequestInSafeMode(() =>
            {
                var readWeightResult = weighingController.GetCurrentWeight();
                    // Only refreshes the weight statistics with the reading; no event is recorded.
                    securityScaleContext.UpdateWeightStatistics(readWeightResult.Weight);
            });
        }


        public void ResetScale()
        {
            // Ends the controller's transaction; the context is not touched here.
            ExecuteSecurityScaleRequestInSafeMode(() => { weighingController.EndTransaction(); });
        }

        /// <summary>
        /// Informs Security Scale Service that the item added to the receipt.
        /// </summary>
        public void SignalItemAdd(SignalItemAddRequest @event)
        {
            ExecuteSecurityScaleRequestInSafeMode(() =>
            {
                // The event captures the real weight held by the context at this moment, together
                // with the request, before the trigger fires.
                Fire(SecurityScaleStateTrigger.NewReceiptItem, new SecurityScaleReceiptItemAddingEvent(ScaleRealWeight, @event));
            });
        }

        /// <summary>
        /// Informs Security Scale Service that the item removed from the receipt.
        /// </summary>
        public void SignalItemRemoval(SignalItemRemovalRequest request)
        {
            // The trigger and event are chosen outside the safe-mode wrapper, so an exception
            // while building the removal event reaches the caller instead of the error handlers.
            SecurityScaleStateTrigger trigger;
            SecurityScaleEvent @event = null;
            // After an abandoned add, a removal only reconciles the weight and fires with no
            // event. Otherwise each removed item's article, PLU and quantity are copied into a
            // void event.
            if (securityScaleContext.AbandonedAddItem)
            {
                trigger = SecurityScaleStateTrigger.WeightReconciled;
            }
            else
            {
                @event = new SecurityScaleReceiptItemsRemovingEvent(
                    request.RemovedItems.Select(
                        ri =>
                            new SecurityScaleReceiptItemsRemovingEvent.Item(ri.Article, ri.Plu,
                                ri.Quantity)).ToList(),
                    request.RemovalReason);
                trigger = SecurityScaleStateTrigger.VoidReceiptItems;
            }



            ExecuteSecurityScaleRequestInSafeMode(() =>
            {
                Fire(trigger, @event);
            });
        }

        /// <summary>
        /// Every state change goes through the context; the event defaults to null.
        /// </summary>
        private void Fire(SecurityScaleStateTrigger trigger, SecurityScaleEvent @event = null)
        {
            securityScaleContext.Fire(trigger, @event);
        }

        /// <summary>
        /// Every controller request passes through here. Device errors feed the guard and any
        /// success resets it. Any other exception is wrapped into one error carrying its message
        /// and reported at once, without touching the guard.
        /// </summary>
        private void ExecuteSecurityScaleRequestInSafeMode(Action action)
        {
            try
            {
                action();

                deviceErrorGuard.Success();
            }
            catch (SecurityScaleDeviceError e)
            {
                deviceErrorGuard.Fail(e.Errors);
            }
            catch (Exception e)
            {
                HandleError(
                    new List<OperationResult.OperationError>
                    {
                        new OperationResult.OperationError
                        {
                            ErrorText = e.Message
                        }
                    });
            }
        }

        private void HandleError(IEnumerable<OperationResult.OperationError> errors)
        {
            securityScaleContext.FireOnUnexpectedError(errors);
        }

        
        
        
        /// <summary>
        /// Notification handler from component, that works with security scale
        /// </summary>
        private class SecurityAlterationRequestHandler : INotificationHandler
        {
            private readonly SecurityScaleService service;

            public SecurityAlterationRequestHandler(SecurityScaleService service)
            {
                this.service = service;
            }

            public void Handle(INotification notificationToHandle)
            {
                var request = (SecurityAlterationRequest)notificationToHandle;

            }

            public Type NotificationType => typeof(SecurityAlterationRequest);
        }


        /// <summary>
        /// Debounces device errors: consecutive failures step the state from Open to HalfOpen to
        /// Closed, and only failures in Closed are reported. Example: three device errors in a row
        /// are silent, silent, then reported; a success between any of them returns the state to
        /// Open.
        /// </summary>
        private class SecurityScaleDeviceErrorGuard
        {
            private enum States
            {
                Open,
                HalfOpen,
                Closed
            }

            private readonly SecurityScaleService securityScaleService;
            private States currentState;

            public void Success()
            {
                currentState = States.Open;
            }

            public void Fail(IEnumerable<OperationResult.OperationError> errors)
            {
                switch (currentState)
                {
                    case States.Open:
                        currentState = States.HalfOpen;
                        break;
                    case States.HalfOpen:
                    // On the second consecutive failure a weight read is attempted and its outcome
                    // discarded before the state moves to Closed.
                    try
                    {
                        securityScaleService.weighingController.GetCurrentWeight();
                    }
                    catch (Exception)
                    {
                    }
                    currentState = States.Closed;
                        break;
                    case States.Closed:
                        securityScaleService.HandleError(errors);
                        break;
                }
            }

            public SecurityScaleDeviceErrorGuard(SecurityScaleService securityScaleService)
            {
                this.securityScaleService = securityScaleService;

                currentState = States.Open;
            }
        }

        private class SecurityScaleCheckInvoker
        {
            private readonly SecurityScaleService securityScaleService;
            private readonly ITaskExecutor taskExecutor;

            /// <summary>
            /// Null until the loop starts; once set it is never cleared, and a set value makes
            /// StartIfNeeded do nothing.
            /// </summary>
            private System.Threading.Tasks.Task checkForWeightChange;

            public SecurityScaleCheckInvoker(ITaskExecutor taskExecutor, SecurityScaleService securityScaleService)
            {
                this.securityScaleService = securityScaleService;
                this.taskExecutor = taskExecutor;
            }

            public void StartIfNeeded()
            {
                if (checkForWeightChange == null)
                {
                    checkForWeightChange = taskExecutor.ExecuteAsync(CheckForWeightChange);
                }
            }

            /// <summary>
            /// Probes forever with a blocking one-second wait between probes; the loop has no exit,
            /// so the task never completes.
            /// </summary>
            private void CheckForWeightChange()
            {
                while (true)
                {
                    securityScaleService.ProbeForWeightChange();

                    System.Threading.Tasks.Task.Delay(1000).Wait();
                }

                // ReSharper disable once FunctionNeverReturns
            }
        }
    }
}
