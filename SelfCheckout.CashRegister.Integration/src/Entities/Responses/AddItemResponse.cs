/*
 * Response with item id and code, an entry and the receipt, besides the base Success and error
 * fields.
 */
using SelfCheckout.CashRegister.Responses;

namespace SelfCheckout.CashRegister.Integration.Entities.Responses
{
    internal class AddItemResponse : Response
    {
        public string ItemId { get; set; }
        public string ItemCode { get; set; }
        public ReceiptEntryDto Entry { get; set; }
        public ReceiptDto Receipt { get; set; }
    }
}
