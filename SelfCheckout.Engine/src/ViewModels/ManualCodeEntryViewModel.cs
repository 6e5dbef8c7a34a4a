using System;
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using SelfCheckout.Engine.Interfaces.Events;
using SelfCheckout.Engine.Localization;
using SelfCheckout.Engine.ViewModels.Tools;

namespace SelfCheckout.Engine.ViewModels
{
	/// <summary>
	/// Manual code entry screen view model, used for entering phone number/ loyalty card number etc.
	/// </summary>
	[NavigationTarget( "ManualCodeEntry" )]
	public class ManualCodeEntryViewModel : Screen, Interfaces.IInputScreen<string>
	{
		private string internalMessage = string.Empty;

		private string internalCode = string.Empty;

		/// <summary>
		/// Gets <see cref="TaskCompletionSource{TResult}"/> used to keep track of what input was registered.<br />
		/// The result is the code entered, or null when the user returned.
		/// </summary>
		public TaskCompletionSource<string> TaskCompletionSource { get; }

		/// <summary>
		/// Key to look up resources.
		/// </summary>
		public string LocalizationKey
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}

		/// <summary>
		/// Gets or sets entered code. 
		/// </summary>
		public string Code
		{
			get => this.internalCode;
			set
			{
				if ( value == this.internalCode )
				{
					return;
				}

				if ( value == null || value.Length > 40 || !value.All( char.IsDigit ) )
				{
					return;
				}

				this.internalCode = value;
				this.NotifyOfPropertyChange( nameof( Code ) );
			}
		}

		/// <summary>
		/// Gets or sets message displayed on textbox.
		/// </summary>
		public string Message
		{
			get => string.IsNullOrWhiteSpace( this.internalMessage ) ? this.internalMessage : TranslationSource.Instance[this.internalMessage];
			set => this.internalMessage = value;
		}

		/// <summary>
		/// Publishes entered loyalty code to screen navigation service if user enters ok.
		/// </summary>
		public void PublishScan()
		{
			this.TaskCompletionSource.SetResult( this.internalCode );
			TryClose();
		}
		
		/// <summary>
		/// Sends back null to screen navigation service, eventually leaving the overlay.
		/// </summary>
		public void Return()
		{
			this.TaskCompletionSource.SetResult( null );
			TryClose();
		}
		
		/// <summary>
		/// Initializes a new <see cref="ManualCodeEntryViewModel"/> class.
		/// </summary>
		public ManualCodeEntryViewModel()
		{
			this.TaskCompletionSource = new TaskCompletionSource<string>();
		}
	}
}
