/*
 * Lists the input channels a PLU entry can come from, with None as zero.
 */
namespace SelfCheckout.CashRegister.Entities
{
	public enum PluInputMode
    {
	   None = 0,
	   Keyboard = 1,
	   BarCodeScanner = 2,
	   KeyboardRepeatLastEntry = 3,
	   TouchscreenProductShortcut = 4,
	   TopNShortcut = 5,
    }
}
