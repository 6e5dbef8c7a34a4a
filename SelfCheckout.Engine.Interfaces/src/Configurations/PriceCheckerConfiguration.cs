/*
 * Price checker settings: off by default, with a 5-second idle time and no server URI.
 */
namespace SelfCheckout.Engine.Interfaces.Configurations
{
   public sealed class PriceCheckerConfiguration
   {
      public bool Enabled { get; set; }

      public int IdleTimeInSeconds { get; set; } = 5;

      public string ServerUri { get; set; }
   }
}
