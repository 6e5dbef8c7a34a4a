/*
 * Response adding only a receipt to the base Success and error fields.
 */
using SelfCheckout.CashRegister.Responses;

namespace SelfCheckout.CashRegister.Integration.Entities.Responses
{
    internal class BeginEnteringPaymentResponse : Response
    {
        public ReceiptDto Receipt { get; set; }
    }
}
