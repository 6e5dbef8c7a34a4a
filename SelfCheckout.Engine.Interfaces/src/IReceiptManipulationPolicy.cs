/*
 * Asks for a yes/no decision before voiding. For one position it is given who requested the void;
 * for the whole receipt it is given the recipient. Both take a dialog service.
 */
using System.Threading.Tasks;
using Core.Types;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.CashRegister.Messages;

namespace SelfCheckout.Engine.Interfaces
{
   public interface IReceiptManipulationPolicy
   {
      Task<bool> ConfirmVoidReceiptPosition(VoidRequester requester, [NotNull] ReceiptPosition receiptPosition, [NotNull] IModalDialogService dialogService);

      Task<bool> ConfirmVoidReceipt(Recipient recipient, [NotNull] IModalDialogService dialogService);
   }
}
