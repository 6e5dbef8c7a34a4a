/*
 * A payment applied as a discount: long amount and discount name.
 */
namespace SelfCheckout.CashRegister.Integration.Entities
{
    internal class ReceiptPaymentAsDiscountDto
    {
        public long Value { get; set; }
        public string DiscountName { get; set; }
    }
}
