/*
 * Dialog button sets. Cancel and AcceptOrCancel alias OkCancel, the zero default.
 */
namespace SelfCheckout.Engine.Interfaces
{
   public enum ConfirmType
   {
      OkCancel, YesNo,
      YesNoCancel,
      Cancel = OkCancel,
      AcceptOrCancel = OkCancel
   }
}
