/*
 * Records one payment's amount, type and display label, with field-by-field equality and a hash
 * from the GetHashCodeOnProperties extension.
 */
using System;
using SelfCheckout.Tools;

namespace SelfCheckout.CashRegister.Entities
{
    public class ReceiptPaymentDto
    {
        public Int64 Value { get; set; }
        public PaymentType PaymentType { get; set; }
        public String DisplayName { get; set; }
        
        public override bool Equals(object obj)
        {
            var c = obj as ReceiptPaymentDto;
            if (c == null) return false;
            if (!Value.Equals(c.Value)) return false;
            if (!PaymentType.Equals(c.PaymentType)) return false;
            // Null and empty labels are interchangeable in both directions, so "" against null
            // counts as equal, while a non-empty label must match exactly.
            if (string.IsNullOrEmpty(DisplayName) && !string.IsNullOrEmpty(c.DisplayName)) return false;
            if (!string.IsNullOrEmpty(DisplayName) && !DisplayName.Equals(c.DisplayName)) return false;

            return true;
        }

        public override int GetHashCode()
        {
            return this.GetHashCodeOnProperties();
        }
    }
}
