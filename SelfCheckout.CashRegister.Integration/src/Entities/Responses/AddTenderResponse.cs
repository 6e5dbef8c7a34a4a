/*
 * Response that returns only the receipt, beside base success fields.
 */
using SelfCheckout.CashRegister.Responses;

namespace SelfCheckout.CashRegister.Integration.Entities.Responses
{
    internal class AddTenderResponse : Response
    {
        public ReceiptDto Receipt { get; set; }
    }
}
