/*
 * Returns the receipt after a special function runs, together with the list of effects that
 * function produced.
 */
using System.Collections.Generic;
using SelfCheckout.CashRegister.Responses;

namespace SelfCheckout.CashRegister.Integration.Entities.Responses
{
    internal class SpecialFunctionResponse : Response
    {
        public ReceiptDto Receipt { get; set; }
        public List<SpecialFunctionEffect> Effects { get; set; }
    }
}
