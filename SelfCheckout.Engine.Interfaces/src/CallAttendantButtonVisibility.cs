/*
 * Display modes for the call-attendant button. Hidden is an alias that carries
 * CallAttendantButtonHidden's value.
 */
namespace SelfCheckout.Engine.Interfaces
{
   public enum CallAttendantButtonVisibility
   {
      CallAttendantButtonVisible, 
      CallAttendantButtonHidden,
      Auto,
      Collapsed,
      Disabled,
      Hidden = CallAttendantButtonHidden
   }
}
