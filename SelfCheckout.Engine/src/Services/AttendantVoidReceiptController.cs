/*
 * Voids a receipt on an attendant's behalf. The receipt-manipulation policy must first confirm
 * with the attendant; the delegate then runs with this controller's AttendantInformation and true
 * is returned, while a declined confirmation returns false and nothing is voided.
 */
using System;
using System.Threading.Tasks;
using SelfCheckout.CashRegister.Messages;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.AttendantServices;
using SelfCheckout.Engine.Services.Interfaces;

namespace SelfCheckout.Engine.Services
{
    internal class AttendantVoidReceiptController
        : IVoidReceiptController
    {
        private readonly IReceiptManipulationPolicy receiptManipulationPolicy;
        private readonly IModalDialogService dialogService;
        /// <summary>
        /// Passed to the void delegate, whereas the customer and abandoned-receipt controllers pass
        /// null.
        /// </summary>
        private readonly AttendantInformation attendantInformation;

        public AttendantVoidReceiptController(IReceiptManipulationPolicy receiptManipulationPolicy,
            IModalDialogService dialogService, AttendantInformation attendantInformation)
        {
            this.receiptManipulationPolicy = receiptManipulationPolicy;
            this.dialogService = dialogService;
            this.attendantInformation = attendantInformation;
        }

        public async Task<bool> VoidReceipt(
            Func<IModalDialogService, AttendantInformation, Task> voidReceipt, VoidRequester requester)
        {
            if (!await receiptManipulationPolicy.ConfirmVoidReceipt(Recipient.Attendant, dialogService))
            {
                return false;
            }
            await voidReceipt(dialogService, attendantInformation);
            return true;
        }
    }
}
