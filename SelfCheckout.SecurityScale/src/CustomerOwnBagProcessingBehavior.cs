/*
 * Decides when to show the customer-own-bag dialog and tracks whether it is open, publishing that
 * state to subscribers. Two scale subscriptions feed a single pipe of nullable processing types:
 * an unexpected weight add on an empty receipt pushes Automatic, a weight reconcile during
 * processing pushes null. The pipe is paired into (previous, current) steps; null→type opens the
 * dialog and any →null closes it. Closing after a cancel re-publishes the stored triggering event,
 * unless confirmation or reconciliation cleared it first. The constructor must prime the pipe with
 * null before any request arrives.
 */
using System;
using System.Linq;
using Caliburn.Micro;
using log4net;
using ILog = log4net.ILog;
using LogManager = log4net.LogManager;
using SelfCheckout.CashRegister;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.SecurityScale.Interactions;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Events;
using SelfCheckout.SecurityScale.ViewModels;
using SecurityScaleConfiguration = SelfCheckout.SecurityScale.Configurations.SecurityScaleConfiguration;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using SelfCheckout.SecurityScale.Interfaces.Interactions;

namespace SelfCheckout.SecurityScale
{
    internal class CustomerOwnBagProcessingBehavior : IObservable<CustomerOwnBagProcessingBehavior>
    {
        // State
        public bool IsProcessing
        {
            get
            {
                lock (sync)
                {
                    return isProcessing;
                }
            }
            // The lock guards only the field write; notification runs outside it.
            private set
            {
                lock (sync)
                {
                    isProcessing = value;
                }

                // Fires on every set, even if the value did not change, so subscribers re-read
                // IsProcessing from the instance they receive.
                observers.OnNext(this);
            }
        }

        // Type
        public enum ProcessingType
        {
            Automatic,
            Manual,
        }

        // Reactive
        private readonly object sync = new object();
        private readonly Subject<CustomerOwnBagProcessingBehavior> observers = new Subject<CustomerOwnBagProcessingBehavior>();
        /// <summary>
        /// The unexpected-add event that started automatic processing; kept so a cancel can hand it
        /// back to the system, and cleared wherever it must not be re-published.
        /// </summary>
        private SecurityScaleEvent triggeringEvent;
        private bool isProcessing;

        public IDisposable Subscribe(IObserver<CustomerOwnBagProcessingBehavior> observer) => observers.Subscribe(observer);

        // Logging
        private readonly ILog logger = LogManager.GetLogger(typeof(CustomerOwnBagProcessingBehavior));

        // Dependencies
        private readonly ISecurityScaleService securityScaleService;
        private readonly LorleRelRegisterService cashRegisterService;

        // Commands
        public void RequestProcessing(ProcessingType processingType) => customerOwnBagInvocationPipe.OnNext(processingType);

        // Processing
        private readonly Subject<ProcessingType?> customerOwnBagInvocationPipe = new Subject<ProcessingType?>();
        /// <summary>
        /// The three subscription handles are held only here and never disposed in the shown code.
        /// </summary>
        private IDisposable customerOwnBagInvocationObserver;

        private IDisposable unexpectedWeightIncreaseObserver;
        private IDisposable unexpectedWeightReconcileObserver;

        /// <summary>
        /// One step of the pipe, for example (null, Automatic) for a fresh request or (Automatic,
        /// null) for an abort.
        /// </summary>
        private class CustomerOwnBagInvocationSequence
        {
            public ProcessingType? Previous { get; }

            public ProcessingType? Current { get; }

            public CustomerOwnBagInvocationSequence(ProcessingType? previous, ProcessingType? current)
            {
                Previous = previous;
                Current = current;
            }
        }

        // Constructors

        public CustomerOwnBagProcessingBehavior(
            ISecurityScaleService securityScaleService,
            LorleRelRegisterService cashRegisterService,
            IEventAggregator eventAggregator,
            INavigationService navigationService,
            CustomerOwnBagViewModel.Factory customerOwnBagViewModelFactory)
        {
            this.securityScaleService = securityScaleService;
            this.cashRegisterService = cashRegisterService;

            // Only unexpected adds start processing, and only when the own-bag situation holds.
            unexpectedWeightIncreaseObserver = securityScaleService.Subscribe((SecurityScaleEvent data) =>
            {
                if (!(data is SecurityScaleUnexpectedAddEvent))
                    return;

                if (!IsCustomerOwnBagSituation())
                    return;

                triggeringEvent = data;
                RequestProcessing(ProcessingType.Automatic);
            });

            unexpectedWeightReconcileObserver = securityScaleService.Subscribe((SecurityScaleEvent data) =>
            {
                if (!(data is SecurityScaleWeightReconciledEvent))
                    return;

                // Ignored unless the dialog is open; clearing the event first makes the close path
                // skip re-publishing.
                if (!IsProcessing)
                    return;

                triggeringEvent = null;
                AbortProcessing();
            });

            // Buffer(2, 1) emits overlapping pairs, so the input null, Automatic, null yields
            // (null, Automatic) then (Automatic, null).
            customerOwnBagInvocationObserver = customerOwnBagInvocationPipe
                .Buffer(2, 1)
                .Select(buffer => new CustomerOwnBagInvocationSequence(buffer[0], buffer[1]))
                .Subscribe(sequence =>
                {
                    logger.DebugFormat("CustomerOwnBagInvocationSequence: {0} -> {1}", sequence.Previous.HasValue ? sequence.Previous.ToString() : "null", sequence.Current.HasValue ? sequence.Current.ToString() : "null");

                    // Show customerOwnBag dialog
                    if (IsCustomerInteractionRequired(sequence))
                    {
                        // Set before navigating, so subscribers see the dialog as active when it
                        // appears. A second request while open, such as (Automatic, Manual),
                        // matches neither case and is ignored.
                        IsProcessing = true;
                        // Send an event to Buy module for sound notification.
                        eventAggregator.PublishOnUIThread(new WeightReconcileEndEvent());
                        // The view model gets the confirm and abort callbacks, this instance to
                        // observe IsProcessing, and the requested type.
                        var viewModel = customerOwnBagViewModelFactory(SignalCustomerOwnBag, AbortProcessing, this, sequence.Current.Value);
                        navigationService.NavigateTo(viewModel);
                    }

                    // Cancel customerOwnBag
                    if (IsCustomerInteractionCancelled(sequence))
                    {
                        // Also runs for (null, null), when an abort arrives with no dialog open.
                        IsProcessing = false;

                        // Re-dispatch the triggering event to the system
                        if (triggeringEvent != null)
                        {
                            // Only reached when the dialog was aborted through its abort callback,
                            // since the other close paths clear triggeringEvent beforehand.
                            eventAggregator.PublishCustomerEvent(triggeringEvent);
                        }
                    }
                });

            // Trigger the observer stack initially with null
            // because otherwise it hasn't enough buffered entries for the sequence to trigger
            customerOwnBagInvocationPipe.OnNext(null);
        }

        private bool IsCustomerInteractionRequired(CustomerOwnBagInvocationSequence sequence) =>
            !sequence.Previous.HasValue && sequence.Current.HasValue &&
            (
                sequence.Current.Value == ProcessingType.Automatic ||
                sequence.Current.Value == ProcessingType.Manual
            );

        private bool IsCustomerInteractionCancelled(CustomerOwnBagInvocationSequence sequence) =>
            !sequence.Current.HasValue;

        /// <summary>
        /// True only when own bags are enabled in configuration, the receipt is missing or has no
        /// positions, and no bag weight is recorded yet.
        /// </summary>
        private bool IsCustomerOwnBagSituation() =>
            SecurityScaleConfiguration.Instance.CustomerOwnBag.Enabled && IsEmptyReceipt() && !IsCustomerOwnBagAlreadyDeclared();

        private bool IsEmptyReceipt() =>
            cashRegisterService.Receipt == null || !cashRegisterService.Receipt.Positions.Any();

        /// <summary>
        /// Any positive recorded weight counts as already declared; zero or less does not.
        /// </summary>
        private bool IsCustomerOwnBagAlreadyDeclared() =>
            securityScaleService.CustomerOwnBagWeight > 0;

        private void SignalCustomerOwnBag()
        {
            // Prevent abort processing being called triggered by the unexpected event
            triggeringEvent = null;
            // Closing the dialog first, with no event to re-publish, sets IsProcessing to false
            // before the service is told about the bag.
            AbortProcessing();

            securityScaleService.SignalCustomerOwnBag();
        }

        /// <summary>
        /// Pushing null is the only way to close; it never touches triggeringEvent itself.
        /// </summary>
        private void AbortProcessing() => customerOwnBagInvocationPipe.OnNext(null);
    }
}
