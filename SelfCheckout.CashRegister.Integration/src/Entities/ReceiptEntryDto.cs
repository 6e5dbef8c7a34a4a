/*
 * List of ReceiptPositionDto making up one entry, kept separate from the full receipt.
 */
using System.Collections.Generic;

namespace SelfCheckout.CashRegister.Integration.Entities
{
    internal class ReceiptEntryDto
    {
        public List<ReceiptPositionDto> Positions { get; set; }
    }
}
