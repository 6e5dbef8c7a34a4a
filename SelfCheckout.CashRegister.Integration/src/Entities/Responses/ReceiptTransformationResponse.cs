/*
 * Returns the receipt that results from a receipt transformation.
 */
using SelfCheckout.CashRegister.Responses;

namespace SelfCheckout.CashRegister.Integration.Entities.Responses
{
    internal class ReceiptTransformationResponse : Response
    {
        public ReceiptDto Receipt { get; set; }
    }
}
