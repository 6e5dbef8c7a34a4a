/*
 * Article id, long discount amount and a quantity that may be null.
 */
namespace SelfCheckout.CashRegister.Integration.Entities
{
    internal class ArticleDiscountDto
    {
        public int ArticleId { get; set; }
        public long Value { get; set; }
        public long? Quantity { get; set; }
    }
}
