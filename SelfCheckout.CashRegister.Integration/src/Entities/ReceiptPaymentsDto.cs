/*
 * Groups a receipt's payments, payments counted as discounts, and the native paid and change
 * amounts as long values.
 */
using System.Collections.Generic;

namespace SelfCheckout.CashRegister.Integration.Entities
{
    internal class ReceiptPaymentsDto
    {
        public List<ReceiptPaymentDto> Payments { get; set; }
        public List<ReceiptPaymentAsDiscountDto> PaymentsAsDiscount { get; set; }

        public long NativePaymentChangeValue { get; set; }
        public long NativePaymentPaidValue { get; set; }
    }
}
