/*
 * Settings for cancelling an abandoned receipt. A new instance has Mode set to Disabled and
 * SkipAttendantConfirmation set to false, the zero defaults.
 */
namespace SelfCheckout.Engine.Interfaces.Configurations
{
   public sealed class AbandonedReceiptCancellationConfiguration
   {
      public enum ModeType
      {
         Disabled,
         CustomerSingleConfirmation,
         CustomerDoubleConfirmation,
         SelfProductNonScannable
      };

      public ModeType Mode { get; set; }
      public bool SkipAttendantConfirmation { get; set; }
   }
}
