/*
 * Abstract base that holds the add request shared by the item-adding and invalid weighing events.
 */
using Core.Types;
using JetBrains.Annotations;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.SecurityScale.Contracts.Entities;
using SelfCheckout.SecurityScale.Interfaces.Entities;

namespace SelfCheckout.SecurityScale.Contracts.Events
{
    public abstract class SecurityScaleWeighingEvent : SecurityScaleEvent
    {
        public SignalItemAddRequest AddRequest { get; }
        /// <summary>
        /// These accessors read through AddRequest on every access, so they throw if AddRequest is
        /// null.
        /// </summary>
        public ArticleDto Article => AddRequest.Article;
        public string Plu => AddRequest.ArticlePlu;
        public Decimal3 Quantity => AddRequest.Quantity;

        protected SecurityScaleWeighingEvent([NotNull] SignalItemAddRequest addRequest)
        {
            AddRequest = addRequest;
        }
    }
}
