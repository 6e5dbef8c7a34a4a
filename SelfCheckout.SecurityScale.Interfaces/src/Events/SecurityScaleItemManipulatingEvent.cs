/*
 * Abstract base for events that change stored item data, keeping the article PLU passed in by each
 * subclass.
 */
namespace SelfCheckout.SecurityScale.Interfaces.Events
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
