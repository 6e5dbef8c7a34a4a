/*
 * One payment on a receipt: long amount, PaymentType and a display name.
 */
using SelfCheckout.CashRegister.Entities;
namespace SelfCheckout.CashRegister.Integration.Entities
{
    internal class ReceiptPaymentDto
    {
        public long Value { get; set; }
        public PaymentType PaymentType { get; set; }
        public string DisplayName { get; set; }
    }
}
