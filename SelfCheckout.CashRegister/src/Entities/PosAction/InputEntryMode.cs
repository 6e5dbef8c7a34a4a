/*
 * Distinguishes manual, shortcut and scanner entry, valued 0 to 2.
 */
namespace SelfCheckout.CashRegister.Entities.PosAction
{
    public enum InputEntryMode
    {
        Manual,
        Shortcut,
        Scanner        
    }
}
