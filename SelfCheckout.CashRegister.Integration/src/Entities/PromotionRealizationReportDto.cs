/*
 * Holds the list of promotion realizations attached to a receipt.
 */
using System.Collections.Generic;

namespace SelfCheckout.CashRegister.Integration.Entities
{
    internal class PromotionRealizationReportDto
    {
        public List<PromotionRealizationDto> Realizations { get; set; }
    }
}
