using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using Core.Types;
using log4net;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Devices;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Alerts;
using SelfCheckout.Engine.Interfaces.Alerts.Entities;
using SelfCheckout.Engine.Localization;
using SelfCheckout.Engine.Utils;

namespace SelfCheckout.Engine.ViewModels
{
	/// <summary>
	/// Payment was not accepted view model
	/// </summary>
	public class PaymentErrorViewModel : Screen
	{
		private string message;

	    private readonly IAlertRevoker alertRevoker;

	    private readonly ICustomerAuditoryInformation customerAuditoryInformation;
        private readonly ILog logger = LogManager.GetLogger( typeof( PaymentErrorViewModel ) );

        /// <summary>
        /// Initializes a new <see cref="PaymentErrorViewModel"/>.
        /// </summary>
        public PaymentErrorViewModel( IAlertService alertService, ICustomerAuditoryInformation customerAuditoryInformation )
		{
		    this.customerAuditoryInformation = customerAuditoryInformation;
		    this.alertRevoker = alertService.Invoke( new Alert( "PaymentError", MultiLangStringFactory.Create( "label.paymentError", Enumerable.Empty<object>().ToArray() ), System.DateTime.Now ) );
			this.SelectedOption = new TaskCompletionSource<BasicOption?>();
		}

		/// <summary>
		/// Gets <see cref="TaskCompletionSource{TResult}"/> used to keep track of what input was registered.<br />
		/// </summary>
		public TaskCompletionSource<BasicOption?> SelectedOption { get; private set; }

		/// <summary>
		/// It displays why was payment not accepted
		/// </summary>
		public string Message { get; set; }

		/// <summary>
		/// Key to look up message resources.
		/// </summary>
		public string LocalizedMessageKey { get; set; }

		public BasicOption? Response { get; } = BasicOption.Ok;

	    protected override void OnInitialize()
	    {
	        base.OnInitialize();
            VoiceMessageHelper.PlayAndStopOnDeactivate( this.customerAuditoryInformation, this, AuditoryInformationType.PaymentError );
        }

		protected override async void OnActivate()
		{
			base.OnActivate();

			Singleton<SoundDeviceManager>.Instance.PlayError();
			logger.InfoFormat( "Message {0}", Message );
		}

		/// <summary>
		/// Closes this view model and inner view.
		/// </summary>
		public void Close()
		{
			TryClose();
		}

		protected override void OnDeactivate( bool close )
		{
			base.OnDeactivate( close );
			if ( close )
			{
			    this.alertRevoker.Revoke();
				logger.InfoFormat( "Response {0}", Response );
				SelectedOption.SetResult( Response );
			}
		}

		/// <summary>
		/// Returns back through navigation service and load main screen <see cref="PaymentMethodSelectionViewModel"/>.
		/// </summary>
		public void TryAgain()
		{
			TryClose();
		}
	}
}
