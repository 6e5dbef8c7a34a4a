using System.Threading.Tasks;
using Caliburn.Micro;
using Core.Types;

namespace SelfCheckout.Engine.ViewModels
{
	/// <summary>View model for the commercial screen.</summary>
	public class CommercialViewModel : Screen, Interfaces.IInputScreen<bool>
	{
		/// <summary>Displayed message.</summary>
		public string Message { get; set; }

		/// <summary><see cref="TaskCompletionSource{TResult}" /> used to keep track of what input was registered. True if continue, false if return.</summary>
		public TaskCompletionSource<bool> TaskCompletionSource { get; }

		/// <summary>Key to look up resources</summary>
		public string LocalizationKey { get; set; }
		/// <summary>Resource id of the commercial's url</summary>
		public string CommercialResourceId { get; }

		/// <summary>
		/// Continue the transaction
		/// </summary>
		[UsedImplicitly]
		public void ContinueToPayment()
		{
			TaskCompletionSource.TrySetResult(true);
			TryClose();
		}

		/// <summary>
		/// Returns to shopping.
		/// </summary>
		[UsedImplicitly]
		public void GoBackToShopping()
		{
			TaskCompletionSource.TrySetResult(false);
			TryClose();
		}

		/// <summary>
		/// Constructs a viewmodel for the <see cref="CommercialViewModel" />
		/// </summary>
		/// <param name="commercialResourceId">A valid resource containing a commercial's url</param>
		public CommercialViewModel([NotNull] string commercialResourceId)
		{
			CommercialResourceId = commercialResourceId;
			TaskCompletionSource = new TaskCompletionSource<bool>();
		}
	}
}
