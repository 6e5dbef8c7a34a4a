using System;
using System.Threading.Tasks;
using SelfCheckout.Engine.Interfaces.Events;
using SelfCheckout.Engine.ViewModels.AbstractClasses;
using SelfCheckout.Engine.ViewModels.Interfaces;
using SelfCheckout.Engine.ViewModels.Tools;
using SelfCheckout.Engine.Services.Interfaces;

namespace SelfCheckout.Engine.ViewModels
{
	/// <summary>
	/// View model for the screen that enables user to enter PLU for document.
	/// </summary>
	[NavigationTarget( "DocumentPluInput" )]
	public class DocumentPluInputViewModel : ScreenWithCustomBarcodeHandling, IInputScreen<string>
	{
		/// <summary>
		/// Initializes a new <see cref="DocumentPluInputViewModel"/>.
		/// </summary>
		public DocumentPluInputViewModel(IEventService eventService) : base( eventService )
		{
			TaskCompletionSource = new TaskCompletionSource<string>();
		}

		public TaskCompletionSource<string> TaskCompletionSource { get; private set; }

		/// <summary>
		/// Displayed message.
		/// </summary>
		public string Message { get; set; }

		/// <summary>
		/// Key to look up string resources
		/// </summary>
		public string LocalizationKey { get; set; }

		public void EnterPlu( string result )
		{
			if ( result.Length > 0 )
			{
				TaskCompletionSource.SetResult( result );
				TryClose();
			}
		}

		public void Cancel()
		{
			TaskCompletionSource.SetResult( string.Empty );
			TryClose();
		}

		/// <inheritdoc />
		public override void Handle( IEvent eventToHandle, Action setBusyAction, Action setIdleAction )
		{
			var barcodeEnteredEvent = ( BarcodeEnteredEvent ) eventToHandle;
			TaskCompletionSource.SetResult( barcodeEnteredEvent.Barcode.Code );
			TryClose();
		}
	}
}
