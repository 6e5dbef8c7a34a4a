namespace SelfCheckout.Engine.Interfaces
{
   public enum CallAttendantButtonVisibility
   {
      CallAttendantButtonVisible, 
      CallAttendantButtonHidden
   }
}
