using SelfCheckout.CashRegister;

namespace SelfCheckout.Engine.ViewModels
{
	/// <summary>
	/// Payment selection header view model.
	/// </summary>
	public class PaymentSelectionHeaderViewModel : SelectionHeaderViewModel
	{
		private readonly LorleRelRegisterService cashRegisterService;

		/// <summary>
		/// Description of method.
		/// </summary>
		public string Description { get; }
		/// <summary>
		/// Amount to be payed.
		/// </summary>
		public long TotalPrice => this.cashRegisterService.Receipt?.NativePaymentTotalValue - this.cashRegisterService.Receipt?.Payments.NativePaymentPaidValue ?? 0L;

		/// <summary>
		/// Initializes a new <see cref="PaymentSelectionHeaderViewModel"/>.
		/// </summary>
		public PaymentSelectionHeaderViewModel( string translatableText, LorleRelRegisterService cashRegisterService )
		{
			Description = translatableText;
			this.cashRegisterService = cashRegisterService;
		}
	}
}
