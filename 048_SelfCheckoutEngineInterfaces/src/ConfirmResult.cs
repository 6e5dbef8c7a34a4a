namespace SelfCheckout.Engine.Interfaces
{
   public enum ConfirmResult
   {
      Confirmed,
      Rejected
   }
}
