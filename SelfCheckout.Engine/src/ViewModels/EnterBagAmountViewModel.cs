using System.Threading.Tasks;
using System.Windows;
using Caliburn.Micro;
using log4net;
using SelfCheckout.Base.Interfaces.Interactions.Entities;
using SelfCheckout.Engine.Interfaces.Configurations;

namespace SelfCheckout.Engine.ViewModels
{
	/// <summary>
	/// View model for the dialog that enables to specify an amount of bags.
	/// </summary>
	public class EnterBagAmountViewModel : Screen, Interfaces.IInputScreen<InputResult<int>>
	{
		private readonly PaidBagsConfiguration configuration;

		public EnterBagAmountViewModel( PaidBagsConfiguration configuration )
		{
			this.configuration = configuration;
			this.SelectedAmount = configuration.DefaultAmount;
			this.TaskCompletionSource = new TaskCompletionSource<InputResult<int>>();
		}

		/// <summary><see cref="TaskCompletionSource{TResult}" /> used to keep track of what input was registered.</summary>
		public TaskCompletionSource<InputResult<int>> TaskCompletionSource { get; }

		/// <summary>
		/// Gets or sets current amount
		/// </summary>
		public int SelectedAmount { get; set; }

		/// <summary>
		/// Displayed message.
		/// </summary>
		public string Message { get; set; }

		/// <summary>
		/// Key to look up string resources.
		/// </summary>
		public string LocalizationKey { get; set; }

		public bool CancelButtonAvailable =>
			( configuration.ButtonsLayout == PaidBagsConfiguration.ButtonsLayoutType.Cancel ||
			  configuration.ButtonsLayout == PaidBagsConfiguration.ButtonsLayoutType.SkipAndCancel );

		public bool SkipButtonAvailable =>
			( configuration.ButtonsLayout == PaidBagsConfiguration.ButtonsLayoutType.Skip ||
			  configuration.ButtonsLayout == PaidBagsConfiguration.ButtonsLayoutType.SkipAndCancel );

		/// <summary>
		/// Increase current amount by 1
		/// </summary>
		public void PlusOne()
		{
			this.SelectedAmount++;
			this.NotifyOfPropertyChange( () => this.SelectedAmount );
		}

		/// <summary>
		/// Decrease current amount by 1
		/// </summary>
		public void MinusOne()
		{
			if ( this.SelectedAmount > configuration.MinimalAmount )
			{
				this.SelectedAmount--;
				this.NotifyOfPropertyChange( () => this.SelectedAmount );
			}
		}

		/// <summary>
		/// Enter selected amount of bags
		/// </summary>
		public void EnterAmount()
		{
			TryClose();
			this.TaskCompletionSource.SetResult( new InputResult<int>( InputResultType.Completed, this.SelectedAmount ) );
		}

		/// <summary>
		/// Do not buy bags
		/// </summary>
		public void Skip()
		{
			LogManager.GetLogger( typeof( EnterBagAmountViewModel ) ).Debug( $"FREEZEMONITOR: Start Skip on UI?={Application.Current.Dispatcher.Thread == System.Threading.Thread.CurrentThread}" );

			TryClose();
			this.TaskCompletionSource.SetResult( new InputResult<int>( InputResultType.Completed, 0 ) );

			LogManager.GetLogger( typeof( EnterBagAmountViewModel ) ).Debug( "FREEZEMONITOR: End Skip" );
		}

		public void Cancel()
		{
			LogManager.GetLogger( typeof( EnterBagAmountViewModel ) ).Debug( $"FREEZEMONITOR: Start Cancel on UI?={Application.Current.Dispatcher.Thread == System.Threading.Thread.CurrentThread}" );

			TryClose();
			this.TaskCompletionSource.SetResult( new InputResult<int>( InputResultType.Cancelled, 0 ) );

			LogManager.GetLogger( typeof( EnterBagAmountViewModel ) ).Debug( "FREEZEMONITOR: End Cancel" );
		}
	}
}
