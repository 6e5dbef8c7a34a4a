/*
 * Event that lists the receipt items being removed together with a free-text reason. Each item
 * holds its article, PLU and quantity, and works out whether it is light.
 */
using System.Collections.Generic;
using Core.Types;
using JetBrains.Annotations;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.SecurityScale.Contracts.Entities;

namespace SelfCheckout.SecurityScale.Contracts.Events
{
    public class SecurityScaleReceiptItemsRemovingEvent : SecurityScaleEvent
    {
        public IReadOnlyList<Item> Items { get; }
        public string RemovalReason { get; }

        /// <summary>
        /// An item line holds no weight; only the article, PLU and quantity are stored.
        /// </summary>
        public class Item
        {
            public ArticleDto Article { get; }

            public string Plu { get; }
            public Decimal3 Quantity { get; }

            /// <summary>
            /// The item is light when its SecurityWeightClass, lowered with the current culture,
            /// equals "light"; "LIGHT" gives true, and null or empty gives false.
            /// </summary>
            public bool IsLightItem => !string.IsNullOrEmpty(Article.SecurityWeightClass)
                                       && Article.SecurityWeightClass.ToLower() == "light";

            public Item([NotNull] ArticleDto article, string plu, Decimal3 quantity)
            {
                Article = article;
                Plu = plu;
                Quantity = quantity;
            }
        }

        public override void Accept(ISecurityScaleEventVisitor visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// The list is stored as given, not copied, so the event exposes any later change a caller
        /// makes to it.
        /// </summary>
        public SecurityScaleReceiptItemsRemovingEvent([NotNull] IReadOnlyList<Item> items, string removalReason)
        {
            Items = items;
            RemovalReason = removalReason;
        }
    }
}
