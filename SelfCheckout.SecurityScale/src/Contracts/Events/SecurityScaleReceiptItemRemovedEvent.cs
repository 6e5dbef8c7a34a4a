/*
 * Event for a removed receipt item that holds the article, PLU, quantity and delta weight directly
 * instead of an add request.
 */
using Core.Types;
using JetBrains.Annotations;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.SecurityScale.Contracts.Entities;

namespace SelfCheckout.SecurityScale.Contracts.Events
{
    public class SecurityScaleReceiptItemRemovedEvent : SecurityScaleEvent
    {
        public ArticleDto Article { get; }
        /// <summary>
        /// Plu is passed separately and not taken from Article, so the two can differ if the caller
        /// passes different values.
        /// </summary>
        public string Plu { get; }
        public Decimal3 Quantity { get; }
        public int DeltaWeight { get; }

        /// <summary>
        /// Same light rule as the added event: SecurityWeightClass lowered with the current culture
        /// must equal "light"; null or empty gives false.
        /// </summary>
        public bool IsLightItem => !string.IsNullOrEmpty(Article.SecurityWeightClass)
                                   && Article.SecurityWeightClass.ToLower() == "light";

        public override void Accept(ISecurityScaleEventVisitor visitor)
        {
            visitor.Visit(this);
        }

        public SecurityScaleReceiptItemRemovedEvent([NotNull] ArticleDto article, string plu,
                                                    Decimal3 quantity, int deltaWeight)
        {
            Article = article;
            Plu = plu;
            Quantity = quantity;
            DeltaWeight = deltaWeight;
        }
    }
}
