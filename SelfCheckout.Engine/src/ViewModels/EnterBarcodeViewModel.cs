using System;
using System.Threading.Tasks;
using Caliburn.Micro;
using Core.Types;
using log4net;
using CashRegister.Entities;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Devices;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Events;
using SelfCheckout.Engine.Notifications;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.ViewModels.AbstractClasses;
using PluInputMode = global::CashRegister.Entities.PluInputMode;

namespace SelfCheckout.Engine.ViewModels
{
	/// <summary>
	/// View model for the screen that enables user to enter PLU via barcode.
	/// </summary>
	public class EnterBarcodeViewModel : ScreenWithCustomBarcodeHandling
	{
		private string barcode;

		private readonly INotificationHandler beginVoidTransactionNotificationHandler;

		private readonly IEventService eventService;

		/// <summary>
		/// Displayed message.
		/// </summary>
		public string Message { get; set; }

		/// <summary>
		/// Entered barcode.
		/// </summary>
		public string Barcode
		{
			get { return barcode; }
			set
			{
				barcode = value;
				this.NotifyOfPropertyChange( () => Barcode );
				this.NotifyOfPropertyChange( () => CanApplyInput );
			}
		}

		/// <summary>
		/// <see cref="TaskCompletionSource{TResult}" /> used to keep track of what input was registered.<br />
		/// This wrapped <see cref="Tuple"/> consists of the selected option and the code entered.
		/// </summary>
		public TaskCompletionSource<Tuple<BasicOption?, string>> TaskCompletionSource { get; set; }

		/// <summary>
		/// Terminates input waiting.
		/// </summary>
		[UsedImplicitly]
		public void CancelInput()
		{
			TaskCompletionSource.TrySetResult( new Tuple<BasicOption?, string>( BasicOption.Cancel, string.Empty ) );
			TryClose();
		}

		private readonly object _syncRoot = new object();

		private readonly ILog logger = LogManager.GetLogger( typeof( EnterBarcodeViewModel ) );

		/// <summary>
		/// Initializes a new <see cref="EnterBarcodeViewModel" />.
		/// </summary>
		public EnterBarcodeViewModel( IEventService eventService ) : base( eventService )
		{
			this.eventService = eventService;

			//notifications
			this.beginVoidTransactionNotificationHandler = new BeginVoidTransactionHandler( this );
			this.TaskCompletionSource = new TaskCompletionSource<Tuple<BasicOption?, string>>();
		}

		/// <inheritdoc />
		protected override void OnInitialize()
		{
			base.OnInitialize();
			this.eventService.RegisterNotificationHandler( this.beginVoidTransactionNotificationHandler );
		}

		/// <inheritdoc />
		protected override void OnActivate()
		{
			base.OnActivate();
			Singleton<BarcodeScannerManager>.Instance.EnableScanners();
		}

		/// <inheritdoc />
		protected override void OnDeactivate( bool close )
		{
			base.OnDeactivate( close );
			if ( close )
			{
				Singleton<BarcodeScannerManager>.Instance.DisableScanners();
				lock (_syncRoot)
				{
					this.TaskCompletionSource.TrySetResult( new Tuple<BasicOption?, string>( BasicOption.Cancel, string.Empty ) );
				}

				this.eventService.UnregisterNotificationHandler( this.beginVoidTransactionNotificationHandler );
			}
		}

		/// <summary>
		/// Handler for <see cref="BarcodeEnteredEvent"/>.<br />
		/// When this screen is active, barcode entered is interpreted as requested barcode and notifies this view model.
		/// </summary>
		public override void Handle( IEvent eventToHandle, Action setBusyAction, Action setIdleAction )
		{
			var barcodeEnteredEvent = (BarcodeEnteredEvent)eventToHandle;

			if ( !IsActive )
			{
				return;
			}

			logger.InfoFormat( "Entered {0}", barcodeEnteredEvent.Barcode );

			TaskCompletionSource.TrySetResult(
				new Tuple<BasicOption?, string>( BasicOption.Ok, barcodeEnteredEvent.Barcode.Code ) );

			TryClose();
		}

		/// <summary>
		/// Allow to enter code manually.
		/// </summary>
		[UsedImplicitly]
		public bool CanApplyInput => !string.IsNullOrEmpty( this.Barcode );

		/// <summary>
		/// Sets code, trigger verification and communication.
		/// </summary>
		[UsedImplicitly]
		public void ApplyInput( PluInputMode inputMode = PluInputMode.Manual )
		{
			TaskCompletionSource.TrySetResult(
				new Tuple<BasicOption?, string>( BasicOption.Ok, Barcode ) );

			TryClose();
		}

		/// <summary>
		/// Handler which is notified, when transaction must be terminated.
		/// </summary>
		private class BeginVoidTransactionHandler : INotificationHandler
		{
			private readonly EnterBarcodeViewModel service;

			public BeginVoidTransactionHandler( EnterBarcodeViewModel service )
			{
				this.service = service;
			}

			public void Handle( INotification notificationToHandle )
			{
				this.service.CancelInput();
			}

			/// <inheritdoc />
			public Type NotificationType => typeof( BeginVoidTransactionNotification );
		}
	}
}
