/*
 * Voids a customer-requested receipt after up to two confirmations, first by the customer and then
 * by the attendant. Each is asked only when the Flow/CustomerVoidTransactionConfirm setting calls
 * for it. A declined confirmation at either step returns false before the delegate runs with null
 * AttendantInformation.
 */
using System;
using System.Threading.Tasks;
using Core.Configuration;
using SelfCheckout.CashRegister.Messages;
using SelfCheckout.Engine.Commands.Entities;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.AttendantServices;
using SelfCheckout.Engine.Services.Interfaces;

namespace SelfCheckout.Engine.Services
{
    internal class CustomerVoidReceiptController
        : IVoidReceiptController
    {
        private readonly IReceiptManipulationPolicy receiptManipulationPolicy;
        private readonly IModalDialogService dialogService;

        public CustomerVoidReceiptController(IReceiptManipulationPolicy receiptManipulationPolicy,
            IModalDialogService dialogService)
        {
            this.receiptManipulationPolicy = receiptManipulationPolicy;
            this.dialogService = dialogService;
        }

        public async Task<bool> VoidReceipt(Func<IModalDialogService, AttendantInformation, Task> voidReceipt, VoidRequester requester)
        {
            // The flag is reused: after a confirmation it becomes true only if that confirmation
            // was declined, which is what the following check stops on.
            var voidConfirmationNeeded = IsVoidReceiptConfirmationNeeded(Recipient.Customer);
            if (voidConfirmationNeeded)
            {
                voidConfirmationNeeded = !await receiptManipulationPolicy.ConfirmVoidReceipt(Recipient.Customer, dialogService);
            }
            if (voidConfirmationNeeded) return false;

            voidConfirmationNeeded = IsVoidReceiptConfirmationNeeded(Recipient.Attendant);
            if (voidConfirmationNeeded)
            {
                voidConfirmationNeeded = !await receiptManipulationPolicy.ConfirmVoidReceipt(Recipient.Attendant, dialogService);
            }
            if (voidConfirmationNeeded) return false;

            await voidReceipt(dialogService, null);
            return true;
        }

        /// <summary>
        /// Confirmation is required when the configuration, the Flow node or the setting is
        /// missing, or when the value fails a case-insensitive parse. It is also required when the
        /// value is Both or when its name equals the recipient's name. For example, a value named
        /// like Recipient.Customer asks only the customer, and any other parsed value asks neither.
        /// </summary>
        private bool IsVoidReceiptConfirmationNeeded(Recipient recipient)
        {
            CommandConfirmation setting;
            return Config.Root == null
                || !Config.Root.HasNode("Flow") || !Config.Root["Flow"].HasNode("CustomerVoidTransactionConfirm")
                || !Enum.TryParse(Config.Root["Flow"]["CustomerVoidTransactionConfirm"].GetString(), true, out setting)
                || (setting == CommandConfirmation.Both || string.Format("{0}", setting) == string.Format("{0}", recipient));
        }
    }
}
