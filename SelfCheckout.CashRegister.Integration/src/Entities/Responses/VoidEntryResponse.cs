/*
 * Reports the result of voiding an entry: the resulting receipt, the positions removed from it and
 * a status describing the outcome.
 */
using System.Collections.Generic;
using SelfCheckout.CashRegister.Responses;

namespace SelfCheckout.CashRegister.Integration.Entities.Responses
{
    internal class VoidEntryResponse : Response
    {
        public ReceiptDto Receipt { get; set; }
        public List<ReceiptPositionDto> Removed { get; set; }
        public VoidEntryStatus Status { get; set; }
    }
}
