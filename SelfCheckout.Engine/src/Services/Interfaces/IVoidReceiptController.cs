/*
 * Runs a receipt void for a VoidRequester, given a callback that performs the void with a dialog
 * service and attendant information; returns a bool.
 */
using System;
using System.Threading.Tasks;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.AttendantServices;

namespace SelfCheckout.Engine.Services.Interfaces
{
    public interface IVoidReceiptController
    {
        Task<bool> VoidReceipt(Func<IModalDialogService, AttendantInformation, Task> voidReceipt, VoidRequester requester);
    }
}
