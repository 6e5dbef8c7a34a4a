using SelfCheckout.CashRegister.Entities;

namespace SelfCheckout.Engine.ViewModels
{
	/// <summary>
	/// Data which use is display on <see cref="ConfirmChangePriceViewModel"/>.
	/// </summary>
	public class ChangePriceContext
	{
		/// <summary>
		/// <see cref="ReceiptPosition"/> which is about to change price.
		/// </summary>
		public ReceiptPosition ReceiptEntry { get; set; }
	}
}
