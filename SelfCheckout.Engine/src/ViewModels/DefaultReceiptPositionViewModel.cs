using System.Collections.Generic;
using Core.Types;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Engine.ViewModels.AbstractClasses;

namespace SelfCheckout.Engine.ViewModels
{
    /// <summary>
    /// Default view-model of a receipt position.
    /// </summary>
    public sealed class DefaultReceiptPositionViewModel : ReceiptPositionViewModel
    {
        public string FullPlu => this.ReceiptPosition.FullPlu;

        /// <summary>
        /// Gets the article.
        /// </summary>
        /// <value>
        /// The article.
        /// </value>
        [NotNull]
        public Article Article => this.ReceiptPosition.Article;

        /// <summary>
        /// Gets the quantity.
        /// </summary>
        /// <value>
        /// The quantity.
        /// </value>
        public long Quantity => this.ReceiptPosition.Quantity;

        /// <summary>
        /// Gets the price per item/kilogram.
        /// </summary>
        /// <value>
        /// The unit price.
        /// </value>
        public long UnitPrice => this.ReceiptPosition.UnitPrice;

        /// <summary>
        /// Gets the sum.
        /// </summary>
        /// <value>
        /// The position value.
        /// </value>
        public long PositionValue => this.ReceiptPosition.PositionValue;

        /// <summary>
        /// Gets the position discount value.
        /// </summary>
        public long DiscountValue => this.ReceiptPosition.DiscountValue;

        /// <summary>
        /// Gets the manual discount value.  Exists only if there was special permission from a cashier.
        /// </summary>
        /// <value>
        /// The manual discount value.
        /// </value>
        public long ManualDiscountValue => this.ReceiptPosition.ManualDiscountValue;

        public bool IsWeightedOrValuePosition => this.ReceiptPosition.IsWeightedOrValuePosition;

        /// <summary>
        /// Gets original additional info.
        /// </summary>
        /// <value>
        /// The additional info.
        /// </value>
        public Dictionary<string, object> Info => this.ReceiptPosition.Info;

        /// <summary>
        /// Gets the position discounts.
        /// </summary>
        /// <value>
        /// The position discounts.
        /// </value>
        [NotNull]
        public List<Promotion> PositionDiscounts { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultReceiptPositionViewModel" /> class.
        /// </summary>
        /// <param name="entity">The original entity or data.</param>
        /// <param name="positionDiscounts">The all discount of receipt positions.</param>
        public DefaultReceiptPositionViewModel(ReceiptPosition entity, [NotNull] List<Promotion> positionDiscounts)
            : base(entity)
        {
            this.PositionDiscounts = positionDiscounts;
        }
    }
}
