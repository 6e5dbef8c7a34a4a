/*
 * Describes an item that was looked up: its article data, position type and PLU, prices held as
 * whole numbers, whether it is a payment, whether weighing is needed, and its security weight and
 * quantity.
 */
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.CashRegister.Responses;

namespace SelfCheckout.CashRegister.Integration.Entities.Responses
{
    internal class GetItemResponse : Response
    {
        public ArticleDto ArticleDto { get; set; }
        public ReceiptPositionType PositionType { get; set; }
        public string Plu { get; set; }
        public long ReferencePricePerUnit { get; set; }
        public bool IsPayment { get; set; }
        public long ItemPrice { get; set; }
        public bool WeighingRequired { get; set; }
        public int SecurityWeight { get; set; }
        public long Quantity { get; set; }
    }
}
