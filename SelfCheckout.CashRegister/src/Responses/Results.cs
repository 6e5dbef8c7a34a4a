/*
 * Defines the answer to each cash register command. Every one derives from Response for its
 * success flag and error, and many add no fields, so they differ only by type. Answers that return
 * a receipt after a change derive from ReceiptResult, and the rest carry data for their command,
 * such as a looked-up article, an added entry or a permission flag. All properties are public and
 * settable, with no checks.
 */
using System.Collections.Generic;
using SelfCheckout.CashRegister.Entities;

namespace SelfCheckout.CashRegister.Responses
{
    public class LoginResult : Response
    {
    }

    public class LogoutResult : Response
    {
    }

    /// <summary>
    /// Besides the creation status, carries the receipt as it stands once the transaction is
    /// opened.
    /// </summary>
    public class OpenTransactionResult : Response
    {
        public TransactionCreationStatus Status { get; set; }

        public Receipt CurrentReceipt { get; set; }
    }

    public class GetItemResult : Response
    {
        public Article Article { get; set; }

        public ReceiptPositionType PositionType { get; set; }

        public string Plu { get; set; }

        public long ReferencePricePerUnit { get; set; }

        public bool IsPayment { get; set; }

        public long ItemPrice { get; set; }

        public bool WeighingRequired { get; set; }

        public int SecurityWeight { get; set; }

        public long Quantity { get; set; }

        /// <summary>
        /// Only Article is checked, so an answer with a null Article counts as empty even when
        /// Success is true or other fields are set.
        /// </summary>
        public bool IsEmpty()
        {
            return Article == null;
        }
    }

    public class AddItemResult : Response
    {
        public string ItemId { get; set; }

        public string ItemCode { get; set; }

        /// <summary>
        /// Entry holds only the positions this add created, while Receipt is the whole receipt
        /// after it.
        /// </summary>
        public ReceiptEntry Entry { get; set; }

        public Receipt Receipt { get; set; }
    }

    /// <summary>
    /// Adds a customer to the item answer, so it can be used anywhere an AddItemResult is expected.
    /// </summary>
    public class AddPaymentOrderResult : AddItemResult
    {
        public CustomerDto Customer { get; set; }
    }

    /// <summary>
    /// Base for each answer that returns the receipt after the command.
    /// </summary>
    public class ReceiptResult : Response
    {
        public Receipt Receipt { get; set; }
    }

    public class AddTenderResult : ReceiptResult
    {
    }

    public class PriceChangeResult : ReceiptResult
    {
    }

    public class BeginEnteringPaymentResult : ReceiptResult
    {
    }

    public class EndEnteringPaymentResult : ReceiptResult
    {
    }

    public class TransformToInvoiceResult : ReceiptResult
    {
    }

    public class TransformToFullInvoiceResult : ReceiptResult
    {
    }

    public class TransformToSimplifiedInvoiceResult : ReceiptResult
    {
    }

    public class TransformToStandardReceiptWithNipResult : ReceiptResult
    {
    }

    public class TransformToStandardReceiptResult : ReceiptResult
    {
    }

    public class VoidEntryResult : ReceiptResult
    {
        /// <summary>
        /// Removed lists the positions that were taken off, and Status tells how the void ended.
        /// </summary>
        public List<ReceiptPosition> Removed { get; set; }

        public VoidEntryStatus Status { get; set; }
    }

    public class SpecialFunctionResult : ReceiptResult
    {
        /// <summary>
        /// Effects lists what the special function did, next to the returned Receipt.
        /// </summary>
        public List<SpecialFunctionEffect> Effects { get; set; }
    }

    public class VoidTransactionResult : Response
    {
    }

    public class CashDepositResult : Response
    {
    }

    public class CashWithdrawalResult : Response
    {
    }

    public class ShutdownResult : Response
    {
    }

    public class CancelCardOperationResponse : Response
    {
    }

    public class VerifyUserResponse : Response
    {
        /// <summary>
        /// Returns the user name of the verified user.
        /// </summary>
        public string Username { get; set; }
    }

    public class VerifyPermissionResult : Response
    {
        public bool IsGranted { get; set; }
    }

    public class GetNfcCardDataResult : Response
    {
    }

    public class GetGiftCardDataResult : Response
    {
    }

    public class GetGiftCardDetailsResponse : Response
    {
    }
}
