/*
 * Event that carries the add request and the weight for an item added to the receipt, and works
 * out whether the article is light.
 */
using Core.Types;
using JetBrains.Annotations;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.SecurityScale.Contracts.Entities;
using SelfCheckout.SecurityScale.Interfaces.Entities;

namespace SelfCheckout.SecurityScale.Contracts.Events
{
    public class SecurityScaleReceiptItemAddedEvent : SecurityScaleEvent
    {
        public SignalItemAddRequest AddRequest { get; }
        public ArticleDto Article => AddRequest.Article;
        public string Plu => AddRequest.ArticlePlu;
        public Decimal3 Quantity => AddRequest.Quantity;
        public int Weight { get; }

        /// <summary>
        /// An article is light when its SecurityWeightClass, lowered with the current culture,
        /// equals "light". "Light" or "LIGHT" gives true, while null, empty or "lightweight" gives
        /// false. The value is read through AddRequest.Article on every access.
        /// </summary>
        public bool IsLightItem => !string.IsNullOrEmpty(AddRequest.Article.SecurityWeightClass)
                                   && AddRequest.Article.SecurityWeightClass.ToLower() == "light";

        public override void Accept(ISecurityScaleEventVisitor visitor)
        {
            visitor.Visit(this);
        }

        public SecurityScaleReceiptItemAddedEvent([NotNull] SignalItemAddRequest addRequest, int weight)
        {
            AddRequest = addRequest;
            Weight = weight;
        }
    }
}
