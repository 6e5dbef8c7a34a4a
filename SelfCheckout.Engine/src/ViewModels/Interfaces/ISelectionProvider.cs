/*
 * Supplies a selection screen's content: a header, items bound to the host screen, the recipient,
 * cancellation flags, custom button text and a voice message hook.
 */
using System.Collections.Generic;
using Caliburn.Micro;
using Core.Types;
using SelfCheckout.CashRegister.Messages;
using SelfCheckout.Engine.Interfaces;

namespace SelfCheckout.Engine.ViewModels.Interfaces
{
    public interface ISelectionProvider
    {
        object CreateHeader();

        IEnumerable<ISelectionContentViewModel> CreateItems([NotNull] ISelectionInputHostScreen host);

        Recipient Recipient { get; }

        /// <summary>
        /// Cancellable and CanCancel are separate members, so each must be set on its own.
        /// </summary>
        bool Cancellable { get; }

        string CustomSelectionButtonText { get; }

        bool CanCancel { get; }

        void PlayVoiceMessage(Screen screen, ICustomerAuditoryInformation auditoryInformation);
    }
}
