/*
 * Article processing event carrying a cash-register error type. Its Handled flag starts false, and
 * only SetAsHandled can set it, with no way back.
 */
using SelfCheckout.CashRegister.Responses;

namespace SelfCheckout.Engine.Interfaces
{
   public class ArticleProcessingErrorEvent : ArticleProcessingEvent
   {
      public ErrorType Error { get; }

      public bool Handled { get; private set; }

      public void SetAsHandled()
      {
         Handled = true;
      }

      public ArticleProcessingErrorEvent(ErrorType error)
      {
         Error = error;
      }
   }
}
