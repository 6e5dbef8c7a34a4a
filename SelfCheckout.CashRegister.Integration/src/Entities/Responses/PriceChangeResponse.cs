/*
 * Returns the receipt as it stands after a price change.
 */
using SelfCheckout.CashRegister.Responses;

namespace SelfCheckout.CashRegister.Integration.Entities.Responses
{
    internal class PriceChangeResponse : Response
    {
        public ReceiptDto Receipt { get; set; }
    }
}
