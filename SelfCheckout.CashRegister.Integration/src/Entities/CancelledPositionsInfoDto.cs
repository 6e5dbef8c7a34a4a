/*
 * Container for a list of CancelledPositionDataDto entries.
 */
using System.Collections.Generic;
namespace SelfCheckout.CashRegister.Integration.Entities
{
    internal class CancelledPositionsInfoDto
    {
        public List<CancelledPositionDataDto> CancelledPositions { get; set; }
    }
}
