using System;
using System.Threading.Tasks;
using Caliburn.Micro;
using CashRegister.Entities;
using SelfCheckout.Devices;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Localization;
using SelfCheckout.Engine.Payments;
using SelfCheckout.Engine.ViewModels.AbstractClasses;
using SelfCheckout.Engine.ViewModels.Interfaces;
using SelfCheckout.Engine.ViewModels.Tools;
using SelfCheckout.Engine.Interfaces.Events;
using SelfCheckout.Engine.Services.Interfaces;
using INavigationService = SelfCheckout.Engine.Services.Interfaces.INavigationService;

namespace SelfCheckout.Engine.ViewModels
{
	/// <summary>
	/// View model for the screen that enables user to enter loyalty card number (optional).
	/// </summary>
	[NavigationTarget( "LoyaltyCardScan" )]
	public class LoyaltyCardInputViewModel : ScreenWithCustomBarcodeHandling, IInputScreen<AddLoyaltyCardResult>
	{
		private readonly IModalDialogService modalDialogService;

		private readonly INavigationService navigationService;

		/// <summary>
		/// Initializes a new <see cref="Caliburn.Micro.Screen" />.
		/// </summary>
		public LoyaltyCardInputViewModel( IEventService eventService, IModalDialogService modalDialogService, INavigationService navigationService ): base( eventService )
		{
			this.navigationService = navigationService;
			this.modalDialogService = modalDialogService;

			this.TaskCompletionSource = new TaskCompletionSource<AddLoyaltyCardResult>();
		}

		/// <summary><see cref="TaskCompletionSource{TResult}" /> used to keep track of what input was registered.</summary>
		public TaskCompletionSource<AddLoyaltyCardResult> TaskCompletionSource { get; }

		/// <summary>
		/// Displayed message.
		/// </summary>
		public string Message { get; set; }

		/// <summary>
		/// Key to look up string resources.
		/// </summary>
		public string LocalizationKey { get; set; }

		/// <summary>
		/// Entered Loyalty Card number.
		/// </summary>
		public string LoyaltyCardNumber { get; set; }

		public void CancelInput()
		{
			TaskCompletionSource.SetResult( new AddLoyaltyCardResult( null, false, false , PluInputMode.Barcode ) );
			TryClose();
		}

		/// <summary>
		/// Apply input which is entered in <see cref="LoyaltyCardNumber"/>.
		/// </summary>
		public void ApplyInput( PluInputMode inputMode = PluInputMode.Manual )
		{
			InternalApplyInput( LoyaltyCardNumber, inputMode );
		}

		/// <summary>
		/// Skip input.
		/// </summary>
		public void SkipInput()
		{
			InternalApplyInput( null, PluInputMode.Barcode );
		}

		/// <summary>
		/// Open screen which allows to user to enter phone number of loyalty user.
		/// </summary>
		public async Task EnterPhoneNumber()
		{
			var screen = this.navigationService.NavigateTo( "ManualCodeEntry" ) as IInputScreen<string>;
			if ( screen != null )
			{
				screen.Message = "label.enterPhoneNumber";
				await screen.TaskCompletionSource.Task;
				var phoneNumber = screen.TaskCompletionSource.Task.Result;
				if ( !string.IsNullOrEmpty( phoneNumber ) )
				{
					this.InternalApplyInput( "LoyaltyCardByPhoneNumber:" + phoneNumber, PluInputMode.Manual );
				}
			}
		}

		/// <summary>
		/// Open screen which allows to user to enter loyalty card number.
		/// </summary>
		public async Task EnterLoyaltyCardNumber()
		{
			var screen = this.navigationService.NavigateTo( "ManualCodeEntry" ) as IInputScreen<string>;
			if ( screen != null )
			{
				screen.Message = "label.enterLoyaltyCardNumber";
				await screen.TaskCompletionSource.Task;
				var paymentKind = screen.TaskCompletionSource.Task.Result;
				if ( !string.IsNullOrEmpty( paymentKind ) )
				{
					this.InternalApplyInput( paymentKind, PluInputMode.Manual );
				}
			}
		}

		/// <inheritdoc />
		public override void Handle( IEvent eventToHandle, Action setBusyAction, Action setIdleAction )
		{
			var barcodeEnteredEvent = (BarcodeEnteredEvent)eventToHandle;
			//hope that spaces are not used in Loyalty cards
			LoyaltyCardNumber = barcodeEnteredEvent.Barcode.Code.Replace(" ", "");
			Execute.OnUIThread( () => this.ApplyInput( PluInputMode.Scanned ) );
		}

		/// <summary>
		/// Sets the entered loyalty card number as result while a status screen is shown and closes this screen.
		/// </summary>
		private void InternalApplyInput( string loyaltyCardNumber, PluInputMode inputMode )
		{
			using ( this.modalDialogService.OpenStatusScreen( MessageText.Resource( "ScoMessage.AddingToReceipt" ), CallAttendantButtonVisibility.Collapsed, false ) )
			{
				this.TaskCompletionSource.SetResult( new AddLoyaltyCardResult( loyaltyCardNumber?.Replace( " ", "" ), true, false, inputMode ) );
				TryClose();
			}
		}
	}
}
