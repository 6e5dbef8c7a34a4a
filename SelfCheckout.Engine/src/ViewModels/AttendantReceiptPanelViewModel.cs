/*
 * Exposes receipt-related attendant actions to the attendant panel as pairs of a Can guard and an
 * action method, each forwarding to a command object taken from the injected command set. The Host
 * setter must run before the actions are used. It hooks every command so the host panel closes
 * before execution. It also subscribes to selected-position changes so the guards that depend on
 * the selection are re-evaluated. Actions that need context build it from the host's attendant
 * session and from the index of the selected position within the host's receipt positions.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Engine.Interfaces.AttendantServices;
using SelfCheckout.Engine.ViewModels.AttendantCommands;

#endregion

namespace SelfCheckout.Engine.ViewModels
{
    public class AttendantReceiptPanelViewModel : Conductor<IScreen>.Collection.AllActive,
        IAttendantPanelPluginViewModel
    {

        private AttendantPanelViewModel host;

        /// <summary>
        /// Takes the first command of each type from the injected set; First throws
        /// InvalidOperationException if a type is missing, so all eight command types must be
        /// registered.
        /// </summary>
        public AttendantReceiptPanelViewModel(IEnumerable<AttendantCommand> attendantCommands)
        {
            VoidTransactionCommand = attendantCommands.OfType<VoidTransactionCommand>().First();
            VoidEntryCommand = attendantCommands.OfType<VoidEntryCommand>().First();
            AddMultipleItemsCommand = attendantCommands.OfType<AddMultipleItemsCommand>().First();
            ScanDocumentCommand = attendantCommands.OfType<ScanDocumentCommand>().First();
            AgeVerificationCommand = attendantCommands.OfType<AgeVerificationCommand>().First();
            ChangePriceCommand = attendantCommands.OfType<ChangePriceCommand>().First();
            AssistedMultiPriceArticlesCommand = attendantCommands.OfType<AssistedMultiPriceArticlesCommand>().First();
            AssistModeCommand = attendantCommands.OfType<AssistModeCommand>().First();
        }

        public int Priority { get { return 1; } }

        public string DisplayHeader { get { return "label.receipt"; } }

        public bool IsHidden { get { return false; } }

        public AttendantPanelViewModel Host
        {
            get { return host; }
            set
            {
                host = value;

                // Each line overwrites the command's NotifyBeforeExecute callback; the lambdas
                // read the host field when they are invoked, so they close whichever host is
                // current at that moment.
                VoidTransactionCommand.NotifyBeforeExecute = () => host.TryClose();
                VoidEntryCommand.NotifyBeforeExecute = () => host.TryClose();
                AddMultipleItemsCommand.NotifyBeforeExecute = () => host.TryClose();
                ScanDocumentCommand.NotifyBeforeExecute = () => host.TryClose();
                AgeVerificationCommand.NotifyBeforeExecute = () => host.TryClose();
                ChangePriceCommand.NotifyBeforeExecute = () => host.TryClose();
                AssistedMultiPriceArticlesCommand.NotifyBeforeExecute = () => host.TryClose();
                AssistModeCommand.NotifyBeforeExecute = () => host.TryClose();

                // Only the guards that read SelectedPosition are re-raised here; the other guards
                // do not depend on the selection.
                host.Subscribe<AttendantPanelSelectedPositionChangedEvent>(ev =>
                {
                    NotifyOfPropertyChange(() => CanChangePrice);
                    NotifyOfPropertyChange(() => CanVoidEntry);
                    NotifyOfPropertyChange(()=> CanAddMultiItem);
                });
            }
        }

        public VoidTransactionCommand VoidTransactionCommand { get; set; }
        public VoidEntryCommand VoidEntryCommand { get; set; }
        public AddMultipleItemsCommand AddMultipleItemsCommand { get; set; }
        public ScanDocumentCommand ScanDocumentCommand { get; set; }
        public AgeVerificationCommand AgeVerificationCommand { get; set; }
        public ChangePriceCommand ChangePriceCommand { get; set; }
        public AssistedMultiPriceArticlesCommand AssistedMultiPriceArticlesCommand { get; set; }
        public AssistModeCommand AssistModeCommand { get; set; }

        /// <summary>
        /// The host is closed explicitly after Execute returns.
        /// </summary>
        public void AssistMode()
        {
            AssistModeCommand.Execute(null);
            host.TryClose();
        }

        public bool CanAssistMode { get { return AssistModeCommand.CanExecute(null); } }

        public bool CanVoidTransaction { get { return VoidTransactionCommand.CanExecute(null); } }

        public void VoidTransaction()
        {
            // The Context carries a Clone() of the host session's attendant information, so Host
            // and its AttendantSession must be set before this runs.
            VoidTransactionCommand.Execute(
                new VoidTransactionCommand.Context(
                    (AttendantInformation)Host.AttendantSession.AttendantInformation.Clone()));
        }

        /// <summary>
        /// Passes the selected position's index in ReceiptDto.Positions to CanExecute, so selecting
        /// the third position passes 2; with no selection the guard is false without consulting the
        /// command.
        /// </summary>
        public bool CanVoidEntry
        {
            get { return Host.SelectedPosition != null && VoidEntryCommand.CanExecute(Host.ReceiptDto.Positions.IndexOf(Host.SelectedPosition));} 
        }

        public void VoidEntry()
        {
            // Uses the same index lookup as the guard, together with a Clone() of the session's
            // attendant information.
            VoidEntryCommand.Execute(
                new VoidEntryCommand.Context(
                    (AttendantInformation)Host.AttendantSession.AttendantInformation.Clone(),
                    Host.ReceiptDto.Positions.IndexOf(Host.SelectedPosition)));
        }

        /// <summary>
        /// Only article positions can be repriced; no selection or any other ReceiptPositionType
        /// makes this false even when the command could execute.
        /// </summary>
        public bool CanChangePrice
        {
            get { return Host.SelectedPosition != null && Host.SelectedPosition.Type == ReceiptPositionType.Article && ChangePriceCommand.CanExecute(null);} 
        }

        public void ChangePrice()
        {
            // The guard is checked again here, so a call made while it is false does nothing.
            if (CanChangePrice)
            {
                ChangePriceCommand.Execute(
                    new ChangePriceCommand.Context(
                        (AttendantInformation)Host.AttendantSession.AttendantInformation.Clone(),
                        Host.ReceiptDto.Positions.IndexOf(Host.SelectedPosition)));
            }
        }

        public bool CanAddMultiItem
        {
            // Reads the command's IsEnabled flag rather than CanExecute, and is true only while no
            // position is selected, the opposite of the void-entry and change-price guards.
            get { return AddMultipleItemsCommand.IsEnabled && Host.SelectedPosition == null; }
        }

        public void AddMultiItem()
        {
            AddMultipleItemsCommand.Execute(null);
        }

        public bool CanScanDocument { get { return ScanDocumentCommand.CanExecute(null); } }

        public void ScanDocument()
        {
            ScanDocumentCommand.Execute(null);
        }

        public bool CanAgeVerification { get { return AgeVerificationCommand.CanExecute(null); } }

        public void AgeVerification()
        {
            AgeVerificationCommand.Execute(null);
        }

        public bool CanAssistedMultiPriceArticles { get { return AssistedMultiPriceArticlesCommand.CanExecute(null); } }

        public void AssistedMultiPriceArticles()
        {
            AssistedMultiPriceArticlesCommand.Execute(null);
        }
    }
}
