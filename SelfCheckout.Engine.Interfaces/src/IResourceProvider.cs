/*
 * Provides two resource strings: one for awaiting an attendant and one for farewell.
 */
namespace SelfCheckout.Engine.Interfaces
{
   public interface IResourceProvider
   {
      string GetAwaitingForAttendantResource();
      string GetFarewellResource();
   }
}
