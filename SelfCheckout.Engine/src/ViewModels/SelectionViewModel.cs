/*
 * Selection screen filled by its provider: completes with Ok and the index of the chosen item, or
 * with Cancel and -1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.ViewModels.Interfaces;

namespace SelfCheckout.Engine.ViewModels
{
    /// <summary>
    /// The provider T supplies the header and items once, in the constructor. The result goes out
    /// through TaskCompletionSource, which the caller awaits.
    /// </summary>
    public class SelectionViewModel<T> : Screen, ISelectionInputHostScreen where T : ISelectionProvider
    {
        private readonly T provider;
        private readonly ICustomerAuditoryInformation auditoryInformation;

        public SelectionViewModel(T provider, ICustomerAuditoryInformation auditoryInformation)
        {
            this.provider = provider;
            this.auditoryInformation = auditoryInformation;
            Header = provider.CreateHeader();
            // Items are copied to a list once, so the index reported on selection follows the
            // provider's order at construction; the provider receives this screen as host.
            Items = provider.CreateItems(this).ToList();
        }

        public TaskCompletionSource<Tuple<BasicOption, int>> TaskCompletionSource { get; } = new TaskCompletionSource<Tuple<BasicOption, int>>();

        public string Message { get; set; }

        public string LocalizationKey { get; set; }

        public object Header { get; }

        public IReadOnlyList<ISelectionContentViewModel> Items { get; }

        /// <summary>
        /// Both provider flags must be true for cancelling to be offered.
        /// </summary>
        public bool CanCancel => provider.Cancellable && provider.CanCancel;

        public void OnItemSelected(ISelectionContentViewModel selection)
        {
            // An entry that cannot be selected is ignored, and the task stays pending.
            if (!selection.CanSelect)
            {
                return;
            }
            // The index comes from the item's position in Items, so if the same entry appears
            // twice, the first index is returned.
            TaskCompletionSource.TrySetResult(Tuple.Create(BasicOption.Ok, Items.ToList().IndexOf(selection)));
            TryClose();
        }

        public void Cancel()
        {
            // TrySetResult lets only the first result win: after a selection, a later Cancel only
            // closes the screen.
            TaskCompletionSource.TrySetResult(Tuple.Create(BasicOption.Cancel, -1));
            TryClose();
        }

        protected override void OnActivate()
        {
            base.OnActivate();
            // The provider's voice message plays on every activation, not only the first.
            provider.PlayVoiceMessage(this, auditoryInformation);
        }
    }
}
