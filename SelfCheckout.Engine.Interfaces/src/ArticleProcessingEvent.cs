/*
 * Abstract root of the events an IArticlesService publishes to its observers.
 */
namespace SelfCheckout.Engine.Interfaces
{
   public abstract class ArticleProcessingEvent
   {
      protected ArticleProcessingEvent()
      {
      }
   }
}
