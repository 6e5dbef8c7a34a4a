/*
 * Models the payments on a receipt: a container with tender and payment-as-discount lists plus
 * change and paid totals, a factory for an empty container, and two value records. Each type
 * compares by value, and the lists compare item by item in order through the records' own Equals,
 * so Receipt.Equals can tell when the payments changed. Each hash code uses a subset of the fields
 * its Equals compares, so equal objects hash alike.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Types;

namespace SelfCheckout.CashRegister.Entities
{
    public class ReceiptPayments
    {
        [NotNull]
        public List<ReceiptPayment> Payments { get; }

        [NotNull]
        public List<ReceiptPaymentAsDiscount> PaymentsAsDiscount { get; }

        public long NativePaymentChangeValue { get; }

        /// <summary>
        /// Receipt.IsPartiallyPaid compares this with the receipt total; e.g. 500 paid of 1200 is
        /// partial, while 0 or 1200 is not.
        /// </summary>
        public long NativePaymentPaidValue { get; }

        public ReceiptPayments([NotNull] List<ReceiptPayment> payments, [NotNull] List<ReceiptPaymentAsDiscount> paymentsAsDiscount,
            long nativePaymentChangeValue, long nativePaymentPaidValue)
        {
            Payments = payments;
            PaymentsAsDiscount = paymentsAsDiscount;
            NativePaymentChangeValue = nativePaymentChangeValue;
            NativePaymentPaidValue = nativePaymentPaidValue;
        }

        public override bool Equals(object obj)
        {
            var c = obj as ReceiptPayments;
            if (c == null) return false;

            // Order matters: the same payments listed in a different order compare unequal.
            return NativePaymentChangeValue == c.NativePaymentChangeValue && NativePaymentPaidValue == c.NativePaymentPaidValue
                   && Payments.SequenceEqual(c.Payments) && PaymentsAsDiscount.SequenceEqual(c.PaymentsAsDiscount);
        }

        public override int GetHashCode()
        {
            // Only the paid value and the tender count feed the hash, and both are compared in
            // Equals.
            return NativePaymentPaidValue.GetHashCode() ^ Payments.Count;
        }
    }

    public static class ReceiptPaymentsFactory
    {
        /// <summary>
        /// A property, not a field: each read builds new lists, so adding to one Empty never
        /// affects another.
        /// </summary>
        public static ReceiptPayments Empty => new ReceiptPayments(new List<ReceiptPayment>(), new List<ReceiptPaymentAsDiscount>(), 0, 0);
    }

    public class ReceiptPayment
    {
        public long Value { get; }

        public PaymentType PaymentType { get; }

        public string DisplayName { get; }

        public ReceiptPayment(long value, PaymentType paymentType, string displayName)
        {
            Value = value;
            PaymentType = paymentType;
            DisplayName = displayName;
        }

        public override bool Equals(object obj)
        {
            var c = obj as ReceiptPayment;
            // The static Equals boxes both PaymentType structs, and since PaymentType does not
            // override Equals, ValueType's default field comparison decides, which compares the
            // Code values.
            return c != null && Value == c.Value && Equals(PaymentType, c.PaymentType) && DisplayName == c.DisplayName;
        }

        public override int GetHashCode()
        {
            // PaymentType is left out of the hash, and a null name hashes as 0.
            return Value.GetHashCode() ^ (DisplayName?.GetHashCode() ?? 0);
        }
    }

    /// <summary>
    /// Kept apart from tenders in PaymentsAsDiscount, and named by a discount name instead of a
    /// PaymentType.
    /// </summary>
    public class ReceiptPaymentAsDiscount
    {
        public long Value { get; }

        public string DiscountName { get; }

        public ReceiptPaymentAsDiscount(long value, string discountName)
        {
            Value = value;
            DiscountName = discountName;
        }

        public override bool Equals(object obj)
        {
            var c = obj as ReceiptPaymentAsDiscount;
            return c != null && Value == c.Value && DiscountName == c.DiscountName;
        }

        public override int GetHashCode()
        {
            // A null name hashes as 0, which matches Equals treating two null names as equal.
            return Value.GetHashCode() ^ (DiscountName?.GetHashCode() ?? 0);
        }
    }
}
