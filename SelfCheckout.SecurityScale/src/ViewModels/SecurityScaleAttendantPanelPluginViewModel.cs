/*
 * Attendant panel plugin for the security scale. It exposes soft zero, weight management and
 * current weight reading as actions with Can guards, shows scale weights divided down by 1000, and
 * lists recent scale events. A subscription to the scale service refreshes the bound properties
 * whenever the service publishes an event. The event list is rebuilt through a shared visitor
 * factory that turns each event into its view model.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Caliburn.Micro;
using Core.Types;
using SelfCheckout.Engine.ViewModels;
using SelfCheckout.Engine.ViewModels.AttendantCommands;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Events;
using SelfCheckout.SecurityScale.ViewModels.Commands;

namespace SelfCheckout.SecurityScale.ViewModels
{
    internal class SecurityScaleAttendantPanelPluginViewModel : Conductor<IScreen>.Collection.AllActive, IAttendantPanelPluginViewModel
    {
        private readonly IDisposable subscriptionSecurityScaleService;
        private AttendantPanelViewModel host;
        private readonly AttendantSecurityScaleEventViewModelFactory securityScaleEventViewModelFactory;
        private readonly ISecurityScaleService securityScaleService;
        private readonly IWeightManagementService weightManagementService;

        public SecurityScaleAttendantPanelPluginViewModel(
            IEnumerable<AttendantCommand> availableCommands,
            AttendantSecurityScaleEventViewModelFactory securityScaleEventViewModelFactory,
            ISecurityScaleService securityScaleService,
            IWeightManagementService weightManagementService)
        {
            this.securityScaleEventViewModelFactory = securityScaleEventViewModelFactory;
            this.securityScaleService = securityScaleService;
            this.weightManagementService = weightManagementService;

            // First throws InvalidOperationException if the injected commands lack one of these
            // types, so construction needs all three.
            SoftZeroCommand = availableCommands.OfType<SoftZeroCommand>().First();
            WeightManagementCommand = availableCommands.OfType<WeightManagementCommand>().First();
            ReadCurrentWeightCommand = availableCommands.OfType<ReadCurrentWeightCommand>().First();
            // Each event re-raises notifications for the history, the live weight and two Can
            // guards, so bound views and buttons read them again.
            subscriptionSecurityScaleService = securityScaleService.Subscribe((SecurityScaleEvent data) =>
            {
                NotifyOfPropertyChange(nameof(EventHistory));
                NotifyOfPropertyChange(nameof(ScaleRealWeight));
                NotifyOfPropertyChange(nameof(CanWeightManagement));
                NotifyOfPropertyChange(nameof(CanSoftZero));
            });
        }
        
        public int Priority => 0;
        public string DisplayHeader => "SecurityScale.AttendantPanel.DisplayName";
        public bool IsHidden => false;
        public AttendantPanelViewModel Host
        {
            get { return host; }
            set
            {
                host = value;
                // Host events only refresh the CanSetLightItem binding.
                host.Subscribe(ev => NotifyOfPropertyChange("CanSetLightItem"));
            }
        }
        
        public SoftZeroCommand SoftZeroCommand { get; set; }
        public WeightManagementCommand WeightManagementCommand { get; set; }
        public ReadCurrentWeightCommand ReadCurrentWeightCommand { get; set; }
        /// <summary>
        /// Service weights are divided by 1000; for example, 1250 becomes 1.250.
        /// </summary>
        public decimal CustomerOwnBagWeight => securityScaleService.CustomerOwnBagWeight / 1000.0m;
        public decimal ScaleRealWeight => securityScaleService.ScaleRealWeight / 1000.0m;
        public bool IsWeightManagementAllowed => weightManagementService.AllowsDataManipulation;
        public ObservableCollection<AttendantSecurityScaleEventViewModel> EventHistory
        {
            get
            {
                // FindLastIndex gives -1 when no reconciled event exists, so Skip(0) keeps the
                // whole history.
                var lastIndexOfReconciled = securityScaleService.EventHistory.ToList()
                    .FindLastIndex(eh => eh is SecurityScaleWeightReconciledEvent);

                // Shows the events after the last reconciled one, leaves out item manipulating
                // events, and lists at most five, newest first. Example: [A, R, B, M, C] with R
                // reconciled and M manipulating gives lastIndex 1, then [B, M, C], then [B, C],
                // and finally [C, B].
                return new ObservableCollection<AttendantSecurityScaleEventViewModel>(
                    securityScaleService.EventHistory.Skip(lastIndexOfReconciled + 1)
                        .Where(eh => !(eh is SecurityScaleItemManipulatingEvent))
                        .Select((eh, idx) =>
                        {
                            // The factory is shared and mutable, so it is configured before each
                            // Accept and its ViewModel is read right after. The collection
                            // constructor enumerates at once, which keeps each
                            // configure-visit-read step in order. Host must already be set,
                            // because it is dereferenced below without a null check.
                            securityScaleEventViewModelFactory.SetNotifyAfterExecutionObserver(() => Host.TryClose());
                            // Marks an event as last when its position among the filtered events
                            // equals their count, which makes it the newest one (C in the example
                            // above).
                            securityScaleEventViewModelFactory.SetIsLastEventHistory(securityScaleService.EventHistory.Skip(lastIndexOfReconciled + 1).Count(e => !(e is SecurityScaleItemManipulatingEvent)) == idx + 1);
                            securityScaleEventViewModelFactory.SetReceiptPositionsViewModel(Host.ReceiptDto?.Positions);
                            eh.Accept(securityScaleEventViewModelFactory);

                            return securityScaleEventViewModelFactory.ViewModel;
                        })
                        .Reverse()
                        .Take(5));
            }
        }

        public void WeightManagement() => WeightManagementCommand.Execute(null);
        public bool CanWeightManagement => WeightManagementCommand.CanExecute(null);
        public void SoftZero() => SoftZeroCommand.Execute(null);
        public bool CanSoftZero => SoftZeroCommand.CanExecute(null);
        public void ReadCurrentWeight() => ReadCurrentWeightCommand.Execute(null);
        public bool CanReadCurrentWeight => ReadCurrentWeightCommand.CanExecute(null);
    }
}
