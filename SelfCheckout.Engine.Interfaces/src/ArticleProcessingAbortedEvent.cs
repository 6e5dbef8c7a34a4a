/*
 * Carries no data; its type alone tells observers of article events what happened.
 */
namespace SelfCheckout.Engine.Interfaces
{
   public class ArticleProcessingAbortedEvent : ArticleProcessingEvent
   {
   }
}
