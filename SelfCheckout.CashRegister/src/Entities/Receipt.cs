/*
 * Models the receipt reported by the cash register as a snapshot that is immutable apart from
 * Customer, which SetCustomer can replace. The constructor copies the positions into a read-only
 * collection and fills a missing Info dictionary. Derived values read from the payments and from
 * typed entries looked up by key in Info. Equals compares selected fields, then payments, then
 * positions in order, so two snapshots with the same content count as equal.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Types;
using SelfCheckout.Tools;

namespace SelfCheckout.CashRegister.Entities
{
    /// <summary>
    /// The receipt as the cash register reports it.
    /// </summary>
    public class Receipt
    {
        public DateTime FiscalDate { get; }

        [NotNull]
        public ReadOnlyCollection<ReceiptPosition> Positions { get; }

        public int TransactionNumber { get; }

        public long TotalDiscountValue { get; }

        public long NativePaymentTotalValue { get; }

        [NotNull]
        public ReceiptPayments Payments { get; }

        public DateTime StartDate { get; }

        public int Id { get; }

        /// <summary>
        /// The only property with a private setter; Equals compares it, so setting a customer makes
        /// the receipt unequal to an earlier snapshot.
        /// </summary>
        [CanBeNull]
        public CustomerDto Customer { get; private set; }

        public bool IsEnteringPaymentAllowed { get; }

        public bool IsFullInvoice { get; }

        public bool IsSimplifiedInvoice { get; }

        public bool IsStandardReceipt { get; }

        public bool IsStandardReceiptWithNip { get; }

        /// <summary>
        /// Open-ended extra data keyed by name; the typed readers below use their own property name
        /// as the key.
        /// </summary>
        [NotNull]
        public IReadOnlyDictionary<string, object> Info { get; }

        [NotNull]
        public PromotionRealizationReport PromotionRealizationReport { get; }

        /// <summary>
        /// Something is paid already, but not the whole amount.
        /// </summary>
        public bool IsPartiallyPaid => Payments.NativePaymentPaidValue > 0 && Payments.NativePaymentPaidValue < NativePaymentTotalValue;

        /// <summary>
        /// Reads key "VerifiedCustomerAgeInfo"; a missing key and a value of another type both give
        /// null because of the as cast.
        /// </summary>
        [CanBeNull]
        public VerifiedCustomerAgeReceiptInfo VerifiedCustomerAgeInfo => GetInfo(nameof(VerifiedCustomerAgeInfo)) as VerifiedCustomerAgeReceiptInfo;

        /// <summary>
        /// Reads key "CancelledPositionsInfo" and returns it untyped; null when the key is absent.
        /// </summary>
        [CanBeNull]
        public object CancelledPositionsInfo => GetInfo(nameof(CancelledPositionsInfo));

        public Receipt(DateTime fiscalDate, [NotNull] IEnumerable<ReceiptPosition> positions, int transactionNumber, long totalDiscountValue,
            long nativePaymentTotalValue, [NotNull] ReceiptPayments payments, DateTime startDate, int id, [CanBeNull] CustomerDto customer,
            bool isEnteringPaymentAllowed, bool isFullInvoice, bool isSimplifiedInvoice, bool isStandardReceipt, bool isStandardReceiptWithNip,
            [CanBeNull] Dictionary<string, object> info, [NotNull] PromotionRealizationReport promotionRealizationReport)
        {
            FiscalDate = fiscalDate;
            // ToList copies the sequence once, so later changes to the caller's collection do not
            // reach Positions, and a lazy sequence runs only here.
            Positions = positions.ToList().AsReadOnly();
            TransactionNumber = transactionNumber;
            TotalDiscountValue = totalDiscountValue;
            NativePaymentTotalValue = nativePaymentTotalValue;
            Payments = payments;
            StartDate = startDate;
            Id = id;
            Customer = customer;
            IsEnteringPaymentAllowed = isEnteringPaymentAllowed;
            IsFullInvoice = isFullInvoice;
            IsSimplifiedInvoice = isSimplifiedInvoice;
            IsStandardReceipt = isStandardReceipt;
            IsStandardReceiptWithNip = isStandardReceiptWithNip;
            // A null info becomes an empty dictionary so GetInfo needs no null check; a given
            // dictionary is kept, not copied.
            Info = info ?? new Dictionary<string, object>();
            PromotionRealizationReport = promotionRealizationReport;
        }

        public void SetCustomer([CanBeNull] CustomerDto customer)
        {
            Customer = customer;
        }

        /// <summary>
        /// TryGetValue keeps a missing key from throwing; null stands for absent.
        /// </summary>
        private object GetInfo(string key)
        {
            return Info.TryGetValue(key, out var value) ? value : null;
        }

        /// <summary>
        /// Info and PromotionRealizationReport take no part in the comparison. Cheap scalar checks
        /// run first, and the position sequence runs last.
        /// </summary>
        public override bool Equals(object obj)
        {
            var c = obj as Receipt;
            if (c == null) return false;
            if (!FiscalDate.Equals(c.FiscalDate) || !StartDate.Equals(c.StartDate)) return false;
            if (TransactionNumber != c.TransactionNumber || Id != c.Id) return false;
            if (TotalDiscountValue != c.TotalDiscountValue || NativePaymentTotalValue != c.NativePaymentTotalValue) return false;
            if (IsEnteringPaymentAllowed != c.IsEnteringPaymentAllowed || IsFullInvoice != c.IsFullInvoice
                || IsSimplifiedInvoice != c.IsSimplifiedInvoice || IsStandardReceipt != c.IsStandardReceipt
                || IsStandardReceiptWithNip != c.IsStandardReceiptWithNip) return false;
            // The static Equals copes with a null Customer on either side; Payments is annotated
            // NotNull, so its own Equals is called directly.
            if (!Equals(Customer, c.Customer) || !Payments.Equals(c.Payments)) return false;

            // Positions are compared pairwise in order with ReceiptPosition.Equals, so the same
            // lines in a different order make the receipts unequal.
            return Positions.SequenceEqual(c.Positions);
        }

        public override int GetHashCode()
        {
            // Uses only values Equals also checks, so equal receipts hash alike; e.g.
            // TransactionNumber 2, Id 5 and 3 positions give 794 ^ 5 ^ 3 = 796.
            return TransactionNumber * 397 ^ Id ^ Positions.Count;
        }
    }
}
