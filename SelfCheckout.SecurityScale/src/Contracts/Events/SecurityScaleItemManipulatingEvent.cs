/*
 * Abstract base that holds the article PLU shared by the item created, weight created, modify and
 * weights-removed events.
 */
using SelfCheckout.SecurityScale.Contracts.Entities;

namespace SelfCheckout.SecurityScale.Contracts.Events
{
    public abstract class SecurityScaleItemManipulatingEvent : SecurityScaleEvent
    {
        public string ArticlePlu { get; }

        protected SecurityScaleItemManipulatingEvent(string articlePlu)
        {
            ArticlePlu = articlePlu;
        }
    }
}
