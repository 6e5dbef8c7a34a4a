/*
 * Attendant screen for inspecting and editing the security scale's learned weights for one
 * article. A temporary barcode handler routes each scanned barcode to HandleScannedBarcode. That
 * method resets the view, resubscribes to scale events for the history list, looks the article up
 * at the cash register and asks the weight management service for its stored record. The service
 * subscription fills StoredItem, StoredWeights and Tolerance. Each action runs an injected
 * attendant command through a wrapper that turns exceptions into error entries in EventHistory,
 * and the Can* guards are re-notified whenever their inputs change.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Caliburn.Micro;
using log4net;
using ILog = log4net.ILog;
using LogManager = log4net.LogManager;
using SelfCheckout.CashRegister;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.CashRegister.Responses;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.AttendantServices;
using SelfCheckout.Engine.Interfaces.Events;
using SelfCheckout.Engine.Localization;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.ViewModels.AttendantCommands;
using SelfCheckout.SecurityScale.Interactions;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Entities;
using SelfCheckout.SecurityScale.Interfaces.Events;
using SelfCheckout.SecurityScale.ViewModels.Commands;

namespace SelfCheckout.SecurityScale.ViewModels
{
    internal class WeightManagementViewModel : Conductor<IScreen>.Collection.AllActive
    {
        /// <summary>
        /// Starts as the scan prompt. It is later replaced by a not-found message, or emptied once
        /// an item is found.
        /// </summary>
        private string weightReconcilingMessage = TranslationSource.Instance["SecurityScale.WeightManagement.ScanItem"];
        private GetItemResult scannedItem;
        private SecurityScaleItemWeight selectedWeight;
        private SecurityScaleItem storedItem;
        private string tolerance;

        /// <summary>
        /// The logger is keyed to the nested handler type, so this view model's entries appear
        /// under that name.
        /// </summary>
        private readonly ILog logger = LogManager.GetLogger(typeof (LearningModeBarcodeEnteredEventHandler));

        private readonly IEventHandler learningModeBarcodeEnteredEventHandler;

        private readonly IEventService eventService;
        private readonly IWeightManagementService weightManagementService;
        private readonly IObservable<SecurityScaleEvent> securityScaleEventProvider;
        private readonly LorleRelRegisterService cashRegisterService;
        private readonly AttendantSecurityScaleEventViewModelFactory securityScaleEventViewModelFactory;

        /// <summary>
        /// Scale-event subscription for the currently scanned item, replaced on each scan and
        /// disposed on close. subscriptionWeights, by contrast, lives as long as the screen.
        /// </summary>
        private IDisposable subscription;
        private readonly IDisposable subscriptionWeights;

        public GetItemResult ScannedItem
        {
            get { return scannedItem; }
            // Changing the scanned item re-notifies every Can* guard that reads it, so bound
            // buttons refresh.
            set
            {
                scannedItem = value;
                NotifyOfPropertyChange("ScannedItem");
                NotifyOfPropertyChange("CanClearAllWeights");
                NotifyOfPropertyChange("CanClearWeights");
                NotifyOfPropertyChange("CanUpdateTolerance");
                NotifyOfPropertyChange("CanSetLightItemFlag");
                NotifyOfPropertyChange("CanRevokeLightItemFlag");
            }
        }

        public SecurityScaleItem StoredItem
        {
            get { return storedItem; }
            set
            {
                storedItem = value;
                NotifyOfPropertyChange("StoredItem");
                NotifyOfPropertyChange("CanClearAllWeights");
                NotifyOfPropertyChange("CanClearWeights");
                NotifyOfPropertyChange("CanUpdateTolerance");
                NotifyOfPropertyChange("CanSetLightItemFlag");
                NotifyOfPropertyChange("CanRevokeLightItemFlag");
            }
        }

        public string Tolerance
        {
            get { return tolerance; }
            // Kept as text for the bound input. An empty string means no tolerance value and is
            // sent as null.
            set
            {
                tolerance = value;
                NotifyOfPropertyChange("Tolerance");
            }
        }

        public SecurityScaleItemWeight SelectedWeight
        {
            get { return selectedWeight; }
            // Only CanClearWeights depends on the selection.
            set
            {
                selectedWeight = value;
                NotifyOfPropertyChange("SelectedWeight");
                NotifyOfPropertyChange("CanClearWeights");
            }
        }

        public ClearAllWeightsCommand ClearAllWeightsCommand { get; set; }
        public ClearWeightsCommand ClearWeightsCommand { get; set; }
        public UpdateToleranceCommand UpdateToleranceCommand { get; set; }
        public UpdateLightItemFlagCommand UpdateLightItemFlagCommand { get; set; }
        public ObservableCollection<SecurityScaleItemWeight> StoredWeights { get; set; }

        public string WeightReconcilingMessage
        {
            get { return weightReconcilingMessage; }
            set
            {
                weightReconcilingMessage = value;
                NotifyOfPropertyChange("WeightReconcilingMessage");
            }
        }

        public Article Article { get; set; }

        public void ClearAllWeights()
        {
            // Uses the scanned item's PLU. Caliburn.Micro guards this action with
            // CanClearAllWeights, which requires ScannedItem.
            ExecuteSecurityScaleItemManipulationRequestInSafeMode(() => ClearAllWeightsCommand.Execute(ScannedItem.Plu));
        }

        public bool CanClearAllWeights
        {
            // Requires at least one stored weight and a scanned item, then leaves the final
            // decision to the command's CanExecute.
            get { return (StoredWeights != null) && (StoredWeights.Count > 0) && (ScannedItem != null) &&
                        ClearAllWeightsCommand.CanExecute(ScannedItem.Plu); }
        }

        public void ClearWeights()
        {
            // The quantity and value of the selected weight identify which stored weight to
            // remove.
            ExecuteSecurityScaleItemManipulationRequestInSafeMode(() => ClearWeightsCommand.Execute(new ClearWeightsCommand.RequestArguments(ScannedItem.Plu, SelectedWeight.Quantity, SelectedWeight.Value)));
        }

        public bool CanClearWeights
        {
            get { return (SelectedWeight != null) && (ScannedItem != null) &&
                        ClearWeightsCommand.CanExecute(new ClearWeightsCommand.RequestArguments(ScannedItem.Plu, SelectedWeight.Quantity, SelectedWeight.Value)); }
        }

        public void UpdateTolerance()
        {
            // An empty Tolerance is sent as null. Non-numeric text makes int.Parse throw inside
            // the wrapper, which records an error entry.
            ExecuteSecurityScaleItemManipulationRequestInSafeMode(() => UpdateToleranceCommand.Execute(new UpdateToleranceCommand.RequestArguments(ScannedItem.Plu, (string.IsNullOrEmpty(Tolerance)) ? (int?)null : int.Parse(Tolerance))));
        }

        public bool CanUpdateTolerance
        {
            // Uses the same tolerance conversion as UpdateTolerance, so the check sees exactly the
            // value that would be sent.
            get { return (StoredItem != null) && (ScannedItem != null) && UpdateToleranceCommand.CanExecute(new UpdateToleranceCommand.RequestArguments(ScannedItem.Plu, (string.IsNullOrEmpty(Tolerance)) ? (int?)null : int.Parse(Tolerance))); }
        }

        public void IncreaseTolerance()
        {
            // Empty text counts as -1, so the first increase shows 0. Results above 100 are
            // clamped: 100 becomes 101 and is stored as 100.
            int t = (!string.IsNullOrEmpty(Tolerance)) ? int.Parse(Tolerance) : -1;
            t++;
            Tolerance = (t > 100) ? 100.ToString() : t.ToString();
        }

        public void DecreaseTolerance()
        {
            // With no value there is nothing to decrease.
            if (string.IsNullOrEmpty(Tolerance))
            {
                return;
            }

            int t = int.Parse(Tolerance);
            t--;
            // Going below zero clears the value to null, so 0 is the lowest number shown. For
            // example, 0 becomes -1 and then null.
            Tolerance = (t < 0) ? null : t.ToString();
        }

        public ObservableCollection<AttendantSecurityScaleEventViewModel> EventHistory { get; set; }

        public void SetLightItemFlag()
        {
            ExecuteSecurityScaleItemManipulationRequestInSafeMode(() => UpdateLightItemFlagCommand.Execute(new UpdateLightItemFlagCommand.RequestArguments(ScannedItem.Plu, true)));
        }

        public bool CanSetLightItemFlag
        {
            get {
                // Setting the light flag is offered only for items classified Regular; revoking
                // it, below, only for items classified Light.
                return (StoredItem != null) &&
                       (StoredItem.ItemClassification == SecurityScaleItemClassification.Regular) &&
                       (ScannedItem != null) && UpdateLightItemFlagCommand.CanExecute(new UpdateLightItemFlagCommand.RequestArguments(ScannedItem.Plu, true));
            }
        }

        public void RevokeLightItemFlag()
        {
            ExecuteSecurityScaleItemManipulationRequestInSafeMode(() => UpdateLightItemFlagCommand.Execute(new UpdateLightItemFlagCommand.RequestArguments(ScannedItem.Plu, false)));
        }

        public bool CanRevokeLightItemFlag
        {
            get
            {
                return (StoredItem != null) &&
                       (StoredItem.ItemClassification == SecurityScaleItemClassification.Light) &&
                       (ScannedItem != null) && UpdateLightItemFlagCommand.CanExecute(new UpdateLightItemFlagCommand.RequestArguments(ScannedItem.Plu, false));
            }
        }

        public WeightManagementViewModel(
            IEnumerable<AttendantCommand> availableCommands,
            IEventService eventService,
            LorleRelRegisterService cashRegisterService,
            IWeightManagementService weightManagementService,
            IObservable<SecurityScaleEvent> securityScaleEventProvider,
            AttendantSecurityScaleEventViewModelFactory securityScaleEventViewModelFactory)
        {
            this.eventService = eventService;
            this.cashRegisterService = cashRegisterService;
            this.weightManagementService = weightManagementService;
            this.securityScaleEventProvider = securityScaleEventProvider;
            this.securityScaleEventViewModelFactory = securityScaleEventViewModelFactory;

            // First() throws InvalidOperationException if the injected list lacks any of these
            // four commands, so construction fails.
            ClearAllWeightsCommand = availableCommands.OfType<ClearAllWeightsCommand>().First();
            ClearWeightsCommand = availableCommands.OfType<ClearWeightsCommand>().First();
            UpdateToleranceCommand = availableCommands.OfType<UpdateToleranceCommand>().First();
            UpdateLightItemFlagCommand = availableCommands.OfType<UpdateLightItemFlagCommand>().First();
            EventHistory = new ObservableCollection<AttendantSecurityScaleEventViewModel>();

            // Each record from the service replaces the weight list with a new collection and
            // resets Tolerance. A null record leaves StoredItem unchanged but empties the list.
            subscriptionWeights = weightManagementService.Subscribe(data =>
                                    {
                                        StoredWeights = new ObservableCollection<SecurityScaleItemWeight>();
                                        Tolerance = string.Empty;

                                        if (data != null)
                                        {
                                            StoredItem = data;
                                            data.Weights.ForEach(w => StoredWeights.Add(w));
                                            Tolerance = StoredItem.Tolerance.ToString();
                                        }

                                        // An Unknown classification replaces the current message
                                        // with the LocalItemNotFound text.
                                        if ((StoredItem != null) && (StoredItem.ItemClassification == SecurityScaleItemClassification.Unknown))
                                        {
                                            WeightReconcilingMessage = TranslationSource.Instance["SecurityScale.WeightManagement.LocalItemNotFound"];
                                        }

                                        // StoredWeights has no notifying setter, so its change is
                                        // announced here together with its dependent guard.
                                        NotifyOfPropertyChange("StoredWeights");
                                        NotifyOfPropertyChange("CanClearAllWeights");
                                    }
                                );

            // Created once with a back-reference to this view model. It is registered in
            // OnInitialize and unregistered only on close.
            learningModeBarcodeEnteredEventHandler = new LearningModeBarcodeEnteredEventHandler(this);
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            eventService.RegisterTemporaryEventHandler(learningModeBarcodeEnteredEventHandler);
        }

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);

            // Only a real close tears things down. A plain deactivation keeps the barcode handler
            // registered and both subscriptions alive.
            if (close)
            {
                eventService.UnregisterTemporaryEventHandler(learningModeBarcodeEnteredEventHandler);
                subscriptionWeights.Dispose();

                // The field is nulled before disposal, so the scale-event subscription is disposed
                // at most once.
                var subscr = subscription;
                subscription = null;
                if (subscr != null)
                {
                    subscr.Dispose();
                }
            }
        }

        public void Close()
        {
            TryClose();
        }

        private void HandleScannedBarcode(string barcode)
        {
            // All item state is reset first, so a failed lookup leaves an empty screen showing
            // only the not-found message.
            ScannedItem = null;
            StoredItem = null;
            Tolerance = string.Empty;
            StoredWeights = null;
            NotifyOfPropertyChange("StoredWeights");
            // EventHistory is bound to the UI, so it is cleared on the UI thread.
            Execute.OnUIThread(() => EventHistory.Clear());
            NotifyOfPropertyChange("EventHistory");

            // The previous scale-event subscription is dropped before a new one starts, so the
            // history collects only events after this scan.
            var subscr = subscription;
            if (subscr != null)
            {
                subscr.Dispose();
            }

            subscription = securityScaleEventProvider.Subscribe(UpdateEventHistory);

            var item = cashRegisterService.GetItemDetails(barcode);
            // A null, unsuccessful or empty lookup stops here and no weights are requested.
            if ((item == null) || !item.Success || item.IsEmpty())
            {
                WeightReconcilingMessage = TranslationSource.Instance["SecurityScale.WeightManagement.ItemNotFound"];
                return;
            }
            logger.Info($"Got item details: {item.Article.ArticleName}");

            WeightReconcilingMessage = string.Empty;
            ScannedItem = item;

            // The record comes back through the weightManagementService subscription set up in the
            // constructor.
            weightManagementService.RequestWeights(ScannedItem.Plu);
        }

        private void UpdateEventHistory(SecurityScaleEvent data)
        {
            // The factory is shared, so its observer (a no-op) and its last-event flag (false) are
            // set before each visit.
            securityScaleEventViewModelFactory.SetNotifyAfterExecutionObserver(() => { });
            securityScaleEventViewModelFactory.SetIsLastEventHistory(false);

            // Accept lets the factory build the view model for the event's concrete type, which is
            // then read from its ViewModel property.
            data.Accept(securityScaleEventViewModelFactory);
            Execute.OnUIThread(() => EventHistory.Add(securityScaleEventViewModelFactory.ViewModel));
            NotifyOfPropertyChange("EventHistory");
        }

        private void ExecuteSecurityScaleItemManipulationRequestInSafeMode(Action action)
        {
            // Device errors are rendered from their error list, and any other exception from its
            // message. Either way the failure becomes an error entry in EventHistory instead of
            // propagating.
            try
            {
                action();
            }
            catch (SecurityScaleDeviceError ex)
            {
                UpdateEventHistory(new SecurityScaleErrorGeneralEvent(ErrorsHelper.GetAsString(ex.Errors)));
            }
            catch (Exception ex)
            {
                UpdateEventHistory(new SecurityScaleErrorGeneralEvent(ex.Message));
            }
        }

        /// <summary>
        /// Registered with the event service while the screen is initialized. It forwards each
        /// entered barcode's code to the view model and does not use the busy or idle callbacks.
        /// </summary>
        public class LearningModeBarcodeEnteredEventHandler : IEventHandler
        {
            private readonly WeightManagementViewModel viewModel;

            public Type EventType => typeof (BarcodeEnteredEvent);

            public void Handle(IEvent eventToHandle, Action setBusyAction, Action setIdleAction)
            {
                var barcodeEntered = ((BarcodeEnteredEvent) eventToHandle);
                viewModel.HandleScannedBarcode(barcodeEntered.Barcode.Code);
            }

            public LearningModeBarcodeEnteredEventHandler(WeightManagementViewModel viewModel)
            {
                this.viewModel = viewModel;
            }
        }
    }
}
