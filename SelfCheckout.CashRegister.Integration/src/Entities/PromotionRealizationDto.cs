/*
 * One applied promotion: its name, its tag list and the profits it produced as
 * PromotionRealizationProfitDto entries.
 */
using System.Collections.Generic;

namespace SelfCheckout.CashRegister.Integration.Entities
{
    internal class PromotionRealizationDto
    {
        public string PromotionName { get; set; }
        public List<string> PromotionTags { get; set; }
        public List<PromotionRealizationProfitDto> Profits { get; set; }
    }
}
