/*
 * Detects a transaction that opened with items already on the security scale, shows the customer a
 * confirmation screen, and ends that interaction on confirm, on abort or when the weight
 * reconciles. Scale events are combined with checkout state changes; a match pushes Automatic into
 * a nullable pipe, and each abort pushes null. The pipe is turned into (previous, current)
 * transitions and throttled, so only the last transition of a burst opens or closes the screen.
 * IsProcessing shows whether the screen is active and is broadcast to subscribers of this object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using log4net;
using ILog = log4net.ILog;
using LogManager = log4net.LogManager;
using Caliburn.Micro;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Events;
using SelfCheckout.SecurityScale.Interfaces.Interactions;
using SelfCheckout.SecurityScale.ViewModels;
using ScoStateChange = SelfCheckout.Engine.Services.Interfaces.ScoStateChange;
using ScoStateProcessing = SelfCheckout.Engine.Services.Interfaces.ScoStateProcessing;
using ScoStateTransitionTriggerType = SelfCheckout.Engine.Services.Interfaces.ScoStateTransitionTriggerType;
using SecurityScaleTransactionStartWithInitialBasketEvent = SelfCheckout.SecurityScale.Interfaces.Events.SecurityScaleTransactionStartWithInitialBasketEvent;
using SecurityScaleWeightReconciledEvent = SelfCheckout.SecurityScale.Interfaces.Events.SecurityScaleWeightReconciledEvent;
using WeightReconcileEndEvent = SelfCheckout.SecurityScale.Interfaces.Events.WeightReconcileEndEvent;

namespace SelfCheckout.SecurityScale
{
    internal class CustomerInitialBasketProcessingBehavior : IObservable<CustomerInitialBasketProcessingBehavior>
    {
        /// <summary>
        /// Says how an interaction was requested; the transition rules treat both values the same.
        /// </summary>
        public enum ProcessingType
        {
            Automatic,
            Manual
        }
        
        /// <summary>
        /// Two consecutive pipe values; null means no interaction is requested.
        /// </summary>
        private class CustomerInitialBasketInvocationSequence
        {
            public ProcessingType? Previous { get; } 
            public ProcessingType? Current { get; } 
        
            public CustomerInitialBasketInvocationSequence(ProcessingType? previous, ProcessingType? current)
            {
                Previous = previous;
                Current = current;
            }
        }
        
        private readonly ISecurityScaleService securityScaleService;
        /// <summary>
        /// Guards only isProcessing; the other fields are read and written without it.
        /// </summary>
        private readonly object sync = new object();
        private readonly IDisposable customerInitialBasketInvocationObserver;
        /// <summary>
        /// Broadcasts this instance each time IsProcessing is assigned.
        /// </summary>
        private readonly System.Reactive.Subjects.Subject<CustomerInitialBasketProcessingBehavior> observers = new System.Reactive.Subjects.Subject<CustomerInitialBasketProcessingBehavior>(); 
        /// <summary>
        /// Carries requests: Automatic or Manual to start an interaction, null to end it.
        /// </summary>
        private readonly System.Reactive.Subjects.Subject<ProcessingType?> customerInitialBasketInvocationPipe = new System.Reactive.Subjects.Subject<ProcessingType?>();
        private readonly ILog logger = LogManager.GetLogger(typeof(CustomerInitialBasketProcessingBehavior)); 
        
        private IDisposable unexpectedWeightReconcileObserver;
        private readonly IDisposable transactionStartWithInitialBasketObserver;
        /// <summary>
        /// Scale event that started the current interaction; AbortProcessing clears it.
        /// </summary>
        private SecurityScaleEvent triggeringEvent;
        private bool isProcessing;
        public bool IsProcessing
        {
            get
            {
                lock (sync) return isProcessing;
            }

            // Notifies outside the lock and on every assignment, even when the value does not
            // change.
            private set
            {
                lock (sync) isProcessing = value;
                observers.OnNext(this);
            } 
        }

        public CustomerInitialBasketProcessingBehavior(
            ISecurityScaleService securityScaleService, 
            IEventAggregator eventAggregator,
            IScoStateService scoStateService,
            INavigationService navigationService,
            CustomerInitialBasketViewModel.Factory customerInitialBasketViewModelFactory)
        {
            this.securityScaleService = securityScaleService;
            // CombineLatest emits when either source emits, pairing it with the other source's
            // latest value; the selector turns every pair that does not match into null.
            this.transactionStartWithInitialBasketObserver = this.securityScaleService.CombineLatest(
                scoStateService,
                (SecurityScaleEvent securityScaleEvent, ScoStateChange scoStateChange) =>
                {
                    if (!IsCustomerInitialBasketSituation(securityScaleEvent, scoStateChange))
                    {
                        return null;
                    }

                    return securityScaleEvent;
                }
            ).DistinctUntilChanged().Subscribe(
                (SecurityScaleEvent securityScaleEvent) =>
                {
                    // DistinctUntilChanged above drops repeats, so a later state change that pairs
                    // with the same start event does not push Automatic again; null only means no
                    // match.
                    if (securityScaleEvent == null)
                    {
                        return;
                    }

                    // Stored before the push so the cancel branch can find it.
                    this.triggeringEvent = securityScaleEvent;
                    this.customerInitialBasketInvocationPipe.OnNext(
                        CustomerInitialBasketProcessingBehavior.ProcessingType.Automatic
                    );
                }
            );
            // A reconciled weight while the screen is active ends the interaction the same way an
            // abort does; when nothing is being processed it is ignored.
            this.unexpectedWeightReconcileObserver = this.securityScaleService.Subscribe(
                (SecurityScaleEvent data) =>
                {
                    if (!(data is SecurityScaleWeightReconciledEvent))
                    {
                        return;
                    }

                    if (!IsProcessing)
                    {
                        return;
                    }

                    AbortProcessing();
                }
            );
            // Buffer(2, 1) slides one value at a time: null, Automatic, null gives [null,
            // Automatic] and then [Automatic, null]. Throttle passes a pair only after 200 ms with
            // no newer pair, so if null follows Automatic within 200 ms, the screen is never shown
            // and only the cancel branch runs.
            this.customerInitialBasketInvocationObserver = this.customerInitialBasketInvocationPipe
                .Buffer(2, 1)
                .Select((IList<ProcessingType?> buffer) =>
                {
                    return new CustomerInitialBasketInvocationSequence(
                        previous: buffer[0],
                        current: buffer[1]
                    );
                })
                .Throttle(System.TimeSpan.FromMilliseconds(200))
                .Subscribe((CustomerInitialBasketInvocationSequence sequence) =>
                {
                    this.logger.DebugFormat("CustomerInitialBasketInvocationSequence: {0} -> {1}", (sequence.Previous != null ? sequence.Previous.ToString() : "null"), (sequence.Current != null ? sequence.Current.ToString() : "null"));
                    
                    // Opens only from idle: null to Automatic or null to Manual. Automatic to
                    // Automatic matches neither branch and is dropped.
                    if (IsCustomerInteractionRequired(sequence))
                    {
                        IsProcessing = true;
                        eventAggregator.PublishOnUIThread(new WeightReconcileEndEvent());
                        // The screen gets the confirm callback, the abort callback and this
                        // behavior, whose IsProcessing it can observe.
                        var viewModel = customerInitialBasketViewModelFactory.Invoke(SignalCustomerInitialBasket, AbortProcessing, this);
                        navigationService.NavigateTo(viewModel);
                    }

                    // Any transition that ends in null, including null to null, clears
                    // IsProcessing.
                    if (IsCustomerInteractionCancelled(sequence))
                    {
                        IsProcessing = false;
                        // AbortProcessing clears triggeringEvent before pushing null, so this
                        // publishes only if a new triggering event has been stored since then.
                        if (this.triggeringEvent != null)
                        {
                            EventsHelper.PublishCustomerEvent(eventAggregator, this.triggeringEvent);
                        }
                    }
                }
            );
            
            // Seeds the pipe so the first real request pairs as (null, request); without it the
            // first request would only fill half a buffer and nothing would be emitted.
            this.customerInitialBasketInvocationPipe.OnNext(null);
        }

        public IDisposable Subscribe(IObserver<CustomerInitialBasketProcessingBehavior> observer)
        {
            return this.observers.Subscribe(observer);
        }

        /// <summary>
        /// All three must hold: the start-with-initial-basket event, the processing state, and the
        /// trigger for a transaction opened with a non-empty receipt.
        /// </summary>
        private bool IsCustomerInitialBasketSituation(SecurityScaleEvent @event, ScoStateChange scoStateChange)
        {
            return @event is SecurityScaleTransactionStartWithInitialBasketEvent &&
                   scoStateChange is ScoStateProcessing && 
                   scoStateChange.TransitionTrigger.Type == ScoStateTransitionTriggerType.TransactionOpenedWithNonEmptyReceipt;
        }
        
        private bool IsCustomerInteractionRequired(CustomerInitialBasketInvocationSequence sequence)
        {
            return
                (sequence.Previous == null && sequence.Current != null && sequence.Current.Value == CustomerInitialBasketProcessingBehavior.ProcessingType.Automatic)
                ||
                (sequence.Previous == null && sequence.Current != null && sequence.Current.Value == CustomerInitialBasketProcessingBehavior.ProcessingType.Manual)
            ;
        }

        private bool IsCustomerInteractionCancelled(CustomerInitialBasketInvocationSequence sequence)
        {
            return sequence.Current == null;
        } 

        /// <summary>
        /// Closes the interaction first, then confirms the current weight with the scale service.
        /// </summary>
        private void SignalCustomerInitialBasket()
        {
            AbortProcessing();
            securityScaleService.ConfirmWeight();
        }

        /// <summary>
        /// Clears the trigger before pushing null, so the cancel branch sees no event from this
        /// interaction.
        /// </summary>
        private void AbortProcessing()
        {
            this.triggeringEvent = null;
            this.customerInitialBasketInvocationPipe.OnNext(null);
        }
    }
}
