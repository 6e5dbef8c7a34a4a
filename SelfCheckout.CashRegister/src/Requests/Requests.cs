/*
 * Lists the bodies the lane sends to the cash register, one class per command, each a set of
 * public auto-properties with no logic. Most carry only a MessageGuid, and the others add what
 * their command needs, such as an item code and quantity, a position number, tender strings, a
 * price or a Nip value. VerifyUserRequest and VerifyPermissionsRequest are the only bodies without
 * a MessageGuid.
 */
using System;
using System.Collections.Generic;
using SelfCheckout.CashRegister.Entities;

namespace SelfCheckout.CashRegister.Requests
{
    // Bodies sent to the cash register; each carries the MessageGuid the cash register answers under.

    public class LoginRequest
    {
        /// <summary>
        /// Login, logout and open-transaction requests send nothing but the guid.
        /// </summary>
        public string MessageGuid { get; set; }
    }

    public class LogoutRequest
    {
        public string MessageGuid { get; set; }
    }

    public class OpenTransactionRequest
    {
        public string MessageGuid { get; set; }
    }

    public class AddItemRequest
    {
        public string MessageGuid { get; set; }

        /// <summary>
        /// The code is sent as a string together with the PluInputMode it was entered in.
        /// </summary>
        public string ItemCode { get; set; }

        /// <summary>
        /// Quantity in thousandths (Decimal3 storage); null lets the cash register decide.
        /// </summary>
        public long? Quantity { get; set; }

        public PluInputMode PluInputMode { get; set; }
    }

    public class AddLoyaltyCardRequest
    {
        public string MessageGuid { get; set; }

        public string CardNumber { get; set; }

        public LoyaltyCardType CardType { get; set; }

        public PluInputMode PluInputMode { get; set; }
    }

    public class AddBoardingPassRequest
    {
        public string MessageGuid { get; set; }

        public string FlightNumber { get; set; }

        public string DestinationAirport { get; set; }

        public string BoardingPassNumber { get; set; }
    }

    public class AddDocumentRequest
    {
        public string MessageGuid { get; set; }

        public string DocumentPlu { get; set; }

        /// <summary>
        /// The document travels as Base64 text, so binary content fits a text body, at a size of
        /// about four characters for every three bytes.
        /// </summary>
        public string Base64EncodedDocument { get; set; }
    }

    public class VoidTransactionRequest
    {
        public string MessageGuid { get; set; }
    }

    public class VoidEntryRequest
    {
        public string MessageGuid { get; set; }

        public int PositionNumber { get; set; }
    }

    /// <summary>
    /// Picks positions with a predicate run against ReceiptPosition values instead of a position
    /// number, so one request can void several lines.
    /// </summary>
    public class VoidEntriesRequest
    {
        public string MessageGuid { get; set; }

        /// <summary>Tells which of the receipt's positions are voided.</summary>
        public Func<ReceiptPosition, bool> Filter { get; set; }
    }

    public class PaymentRequest
    {
        public string MessageGuid { get; set; }

        /// <summary>
        /// Tender type and selector are plain strings, not PaymentType values.
        /// </summary>
        public string TenderType { get; set; }

        public string TenderSelector { get; set; }

        public string Barcode { get; set; }
    }

    public class PriceChangeInfo
    {
        public string MessageGuid { get; set; }

        public int PositionNumber { get; set; }

        /// <summary>
        /// The new price is a long amount for the position named by PositionNumber.
        /// </summary>
        public long NewPrice { get; set; }
    }

    public class CashDepositRequest
    {
        public string MessageGuid { get; set; }
    }

    public class CashWithdrawalRequest
    {
        public string MessageGuid { get; set; }
    }

    /// <summary>
    /// Holds a user name, a password and identification info in plain properties.
    /// </summary>
    public class VerifyUserRequest
    {
        public string Username { get; set; }

        public string Password { get; set; }

        public string IdentificationInfo { get; set; }
    }

    /// <summary>
    /// Names one user and one access right id to check.
    /// </summary>
    public class VerifyPermissionsRequest
    {
        public string Username { get; set; }

        public string AccessRightId { get; set; }
    }

    public class GetNfcCardDataRequest
    {
        public string MessageGuid { get; set; }
    }

    public class GetGiftCardDataRequest
    {
        public string MessageGuid { get; set; }
    }

    public class GetGiftCardDetailsRequest
    {
        public string MessageGuid { get; set; }
    }

    public class GetPaymentOrderByTokenRequest
    {
        public string MessageGuid { get; set; }
    }

    public class BeginEnteringPaymentRequest
    {
        public string MessageGuid { get; set; }
    }

    public class EndEnteringPaymentRequest
    {
        public string MessageGuid { get; set; }
    }

    public class ShutdownRequest
    {
        public string MessageGuid { get; set; }
    }

    public class CancelCardOperationRequest
    {
        public string MessageGuid { get; set; }
    }

    /// <summary>
    /// Four transform requests carry a Nip string, and TransformToStandardReceiptRequest carries
    /// none; the class alone tells the target receipt kind.
    /// </summary>
    public class TransformToInvoiceRequest
    {
        public string MessageGuid { get; set; }

        public string Nip { get; set; }
    }

    public class TransformToFullInvoiceRequest
    {
        public string MessageGuid { get; set; }

        public string Nip { get; set; }
    }

    public class TransformToSimplifiedInvoiceRequest
    {
        public string MessageGuid { get; set; }

        public string Nip { get; set; }
    }

    public class TransformToStandardReceiptWithNipRequest
    {
        public string MessageGuid { get; set; }

        public string Nip { get; set; }
    }

    public class TransformToStandardReceiptRequest
    {
        public string MessageGuid { get; set; }
    }
}
