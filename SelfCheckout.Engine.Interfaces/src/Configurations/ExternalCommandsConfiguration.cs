/*
 * Two string settings, unset by default, for the reboot and shutdown commands.
 */
namespace SelfCheckout.Engine.Interfaces.Configurations
{
   public sealed class ExternalCommandsConfiguration
   {
      public string RebootWorkstation { get; set; }
      public string ShutdownWorkstation { get; set; }
   }
}
