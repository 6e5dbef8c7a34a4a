/*
 * Two outcomes, Confirmed and Rejected; every other name aliases one of them.
 */
namespace SelfCheckout.Engine.Interfaces
{
   public enum ConfirmResult
   {
      Confirmed,
      Rejected,
      Yes = Confirmed,
      ConfirmationAccepted = Confirmed,
      No = Rejected,
      Canceled = Rejected
   }
}
