/*
 * Root of all settings. It derives from Singleton<ApplicationConfiguration> and has only a private
 * constructor, so outside code cannot create it with new. Each configuration section is a settable
 * property holding a plain object with its own defaults.
 */
using Core.Plugins;
using Core.Types;

namespace SelfCheckout.Engine.Interfaces.Configurations
{
   public class ApplicationConfiguration : Singleton<ApplicationConfiguration>
   {
      public DisplayConfiguration Display { get; set; }
      public LogsConfiguration Logs { get; set; }
      /// <summary>
      /// The message server section is a ListenerConfiguration, whose Port is 0 unless set.
      /// </summary>
      public ListenerConfiguration MessageServer { get; set; }
      public LightsConfiguration Lights { get; set; }
      public AssistedModeConfiguration AssistedMode { get; set; }
      public FlowConfiguration Flow { get; set; }
      public AbandonedReceiptCancellationConfiguration AbandonedReceiptCancellation { get; set; }
      public PaidBagsConfiguration PaidBags { get; set; }
      public IdlenessDetectorConfiguration IdlenessDetector { get; set; }
      public ExternalCommandsConfiguration ExternalCommands { get; set; }

      public ProductTreeConfiguration ProductTree { get; set; }

      public PriceCheckerConfiguration PriceChecker { get; set; }

      /// <summary>
      /// Creates all twelve sections with their own defaults, so a fresh instance never returns a
      /// null section. A setter can still replace a section, including with null.
      /// </summary>
      private ApplicationConfiguration()
      {
         Display = new DisplayConfiguration();
         Logs = new LogsConfiguration();
         MessageServer = new ListenerConfiguration();
         Lights = new LightsConfiguration();
         AssistedMode = new AssistedModeConfiguration();
         Flow = new FlowConfiguration();
         AbandonedReceiptCancellation = new AbandonedReceiptCancellationConfiguration();
         PaidBags = new PaidBagsConfiguration();
         IdlenessDetector = new IdlenessDetectorConfiguration();
         ExternalCommands = new ExternalCommandsConfiguration();
         ProductTree = new ProductTreeConfiguration();
         PriceChecker = new PriceCheckerConfiguration();
      }
   }
}
