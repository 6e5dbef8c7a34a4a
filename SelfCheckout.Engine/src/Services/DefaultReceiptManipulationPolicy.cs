/*
 * Supplies the default void confirmations as accept-or-cancel dialogs that count only a Yes as
 * consent.
 */
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using SelfCheckout.CashRegister.Messages;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.CashRegister.Entities;

namespace SelfCheckout.Engine.Services
{
    internal class DefaultReceiptManipulationPolicy
        : IReceiptManipulationPolicy
    {
        public async Task<bool> ConfirmVoidReceiptPosition(VoidRequester requester, ReceiptPosition receiptPosition, IModalDialogService dialogService)
        {
            // Lines voided at a customer's own request need no confirmation. For other requesters
            // the customer is asked, with the article name regex-escaped into the message.
            if (requester == VoidRequester.Customer) return true;
            var result = await dialogService.ConfirmMessage(MessageText.ResourceAndLiteral("label.voidEntry",
                Regex.Escape(receiptPosition.Article.ArticleName)), Recipient.Customer, ConfirmType.AcceptOrCancel);
            return result.HasValue && result.Value == ConfirmResult.Yes;
        }

        public async Task<bool> ConfirmVoidReceipt(Recipient recipient, IModalDialogService dialogService)
        {
            var result = await dialogService.ConfirmMessage(MessageText.Resource("label.idleness.attendantQuestion"), recipient,
                ConfirmType.AcceptOrCancel);
            // A null result compares unequal to Yes and so counts as declined.
            return result == ConfirmResult.Yes;
        }
    }
}
