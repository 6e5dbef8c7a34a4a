namespace SelfCheckout.Engine.Interfaces
{
   public enum ConfirmType
   {
      OkCancel, YesNo
   }
}
