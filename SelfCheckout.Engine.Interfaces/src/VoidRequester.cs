/*
 * Identifies who asked for a void; System is the zero default value.
 */
namespace SelfCheckout.Engine.Interfaces
{
   public enum VoidRequester
   {
      System,
      Customer, 
      Attendant,
      CashService,
      VoidReceiptCommand,
      VoidReceiptPositionCommand
   }
}
