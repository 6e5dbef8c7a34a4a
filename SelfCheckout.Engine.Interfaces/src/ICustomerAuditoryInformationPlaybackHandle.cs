/*
 * Returned by PlayInformation; its one member, Stop, acts on that playback.
 */
namespace SelfCheckout.Engine.Interfaces
{
   public interface ICustomerAuditoryInformationPlaybackHandle
   {
      void Stop();
   }
}
