/*
 * One receipt line: codes, position type, article details, quantity, unit price, position value,
 * automatic and manual discount amounts, a weighted-or-value flag and free-form info.
 */
using System.Collections.Generic;
using SelfCheckout.CashRegister.Entities;

namespace SelfCheckout.CashRegister.Integration.Entities
{
    internal class ReceiptPositionDto
    {
        public string Plu { get; set; }
        public string FullPlu { get; set; }
        public ReceiptPositionType Type { get; set; }
        public ArticleDto Article { get; set; }
        public long Quantity { get; set; }
        public long UnitPrice { get; set; }
        public long PositionValue { get; set; }
        public long DiscountValue { get; set; }
        public long ManualDiscountValue { get; set; }
        public bool IsWeightedOrValuePosition { get; set; }
        /// <summary>
        /// Values are untyped objects; readers must cast them.
        /// </summary>
        public Dictionary<string, object> Info { get; set; }
    }
}
