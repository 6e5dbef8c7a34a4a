/*
 * Same members as AddItemResponse plus a CustomerDto; inherits Success, ErrorMessage and ErrorType
 * from Response.
 */
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.CashRegister.Responses;

namespace SelfCheckout.CashRegister.Integration.Entities.Responses
{
    internal class AddPaymentOrderResponse : Response
    {
        public string ItemId { get; set; }
        public string ItemCode { get; set; }
        public ReceiptEntryDto Entry { get; set; }
        public ReceiptDto Receipt { get; set; }
        public CustomerDto Customer { get; set; }
    }
}
