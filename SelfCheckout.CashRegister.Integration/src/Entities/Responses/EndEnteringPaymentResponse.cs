/*
 * Returns the receipt as it stands once payment entry ends.
 */
using SelfCheckout.CashRegister.Responses;

namespace SelfCheckout.CashRegister.Integration.Entities.Responses
{
    internal class EndEnteringPaymentResponse : Response
    {
        public ReceiptDto Receipt { get; set; }
    }
}
