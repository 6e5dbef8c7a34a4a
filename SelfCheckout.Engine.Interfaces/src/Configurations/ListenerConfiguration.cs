/*
 * Holds the listening port as an int, 0 unless set.
 */
namespace SelfCheckout.Engine.Interfaces.Configurations
{
   public sealed class ListenerConfiguration
   {
      public int Port { get; set; }
   }
}
