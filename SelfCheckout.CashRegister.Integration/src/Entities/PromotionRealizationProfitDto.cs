/*
 * Profit from a promotion: per-article discounts, receipt-level and additional discount amounts,
 * and optional reporting properties; the printout members are obsolete.
 */
using System;
using System.Collections.Generic;
using Core.Types;

namespace SelfCheckout.CashRegister.Integration.Entities
{
    internal class PromotionRealizationProfitDto
    {
        public int ProtocolVersion { get; set; }
        public List<ArticleDiscountDto> ArticleDiscounts { get; set; }
        public long ReceiptDiscount { get; set; }
        public long AdditionalDiscount { get; set; }
        /// <summary>
        /// Annotated CanBeNull, so readers must handle a missing dictionary.
        /// </summary>
        [CanBeNull] public Dictionary<string, string> ReportingProperties { get; set; }
        [CanBeNull][Obsolete]
        public PrintoutPropertiesDto PrintoutProperties { get; set; }
        [Obsolete]
        public PrintoutPropertiesDto.Location PrintoutLocation { get; set; }
    }
}
