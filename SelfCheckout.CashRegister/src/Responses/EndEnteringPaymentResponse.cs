/*
 * Response returning the receipt state when payment entry ends.
 */
using SelfCheckout.CashRegister.Entities;

namespace SelfCheckout.CashRegister.Responses
{
    public class EndEnteringPaymentResponse : Response
    {        
        public ReceiptDto Receipt { get; set; }
    }
}
