/*
 * Chooses a void controller by VoidRequester: factories are registered per requester, and Create
 * passes them a required dialog service and optional attendant information.
 */
using System;
using Core.Types;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.AttendantServices;

namespace SelfCheckout.Engine.Services.Interfaces
{
    public interface IVoidReceiptControllerFactory
    {
        void RegisterControllerFactory(VoidRequester requester, Func<IModalDialogService, AttendantInformation, IVoidReceiptController> factory);

        IVoidReceiptController Create(VoidRequester requester, [NotNull] IModalDialogService dialogService, [CanBeNull] AttendantInformation attendantInformation);
    }
}
