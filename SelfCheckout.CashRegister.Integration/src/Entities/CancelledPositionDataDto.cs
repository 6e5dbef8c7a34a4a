/*
 * One cancelled position: Plu, article name, long quantity and long unit price.
 */
namespace SelfCheckout.CashRegister.Integration.Entities
{
    internal class CancelledPositionDataDto
    {
        public string Plu { get; set; }
        public string ArticleName { get; set; }
        public long Quantity { get; set; }
        public long UnitPrice { get; set; }
    }
}
