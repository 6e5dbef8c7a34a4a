/*
 * Holds typed values a receipt keeps in its Info dictionary: a verified age range with a flag, and
 * a nested record for one cancelled position. Both are immutable and store their constructor
 * arguments as given.
 */
using Core.Types;

namespace SelfCheckout.CashRegister.Entities
{
    /// <summary>
    /// The customer's verified age range, kept in the receipt's Info.
    /// </summary>
    public class VerifiedCustomerAgeReceiptInfo
    {
        /// <summary>
        /// Receipt.VerifiedCustomerAgeInfo returns this object only when the Info entry is of
        /// exactly this type.
        /// </summary>
        public long AgeAtLeast { get; }

        public long AgeAtMost { get; }

        public bool AgeVerificationIgnored { get; }

        public VerifiedCustomerAgeReceiptInfo(long ageAtLeast, long ageAtMost, bool ageVerificationIgnored)
        {
            AgeAtLeast = ageAtLeast;
            AgeAtMost = ageAtMost;
            AgeVerificationIgnored = ageVerificationIgnored;
        }
    }

    /// <summary>
    /// A container for the nested CancelledPosition type only; Receipt.CancelledPositionsInfo
    /// returns its Info entry untyped.
    /// </summary>
    public class CancelledPositionsReceiptInfo
    {
        public class CancelledPosition
        {
            public string Plu { get; }

            public string ArticleName { get; }

            /// <summary>
            /// Quantity is Decimal3 and unit price Decimal2 here, while ReceiptPosition keeps both
            /// as long.
            /// </summary>
            public Decimal3 Quantity { get; }

            public Decimal2 UnitPrice { get; }

            public CancelledPosition(string plu, string articleName, Decimal3 quantity, Decimal2 unitPrice)
            {
                Plu = plu;
                ArticleName = articleName;
                Quantity = quantity;
                UnitPrice = unitPrice;
            }
        }
    }
}
