/*
 * Response returning the receipt state when payment entry begins.
 */
using SelfCheckout.CashRegister.Entities;

namespace SelfCheckout.CashRegister.Responses
{
    public class BeginEnteringPaymentResponse:Response
    {        
        public ReceiptDto Receipt { get; set; }
    }
}
