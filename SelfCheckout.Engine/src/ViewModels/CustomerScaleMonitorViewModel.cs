using System;
using System.Reactive.Linq;
using Caliburn.Micro;
using Core.Types;
using CashRegister.Base.Interfaces;
using SelfCheckout.Devices.Interfaces;
using SelfCheckout.Devices.Interfaces.Scales.Entities;
using SelfCheckout.Tools.Communication;

namespace SelfCheckout.Engine.ViewModels
{
	/// <summary>
	/// View model that represents an interface that can be used to monitor enabled customer scales.
	/// </summary>
	public class CustomerScaleMonitorViewModel : Screen
	{
		/// <summary>
		/// Current subcription for scale-monitoring.
		/// </summary>
		private IDisposable subscription;
		/// <summary>
		/// Controls showing weight.
		/// </summary>
		private readonly SimpleGuard communicationGuard = new SimpleGuard();

		/// <summary>
		/// <see cref="ICustomerScaleMonitor"/> that defines where <see cref="ScaleRead"/>-data comes from.
		/// </summary>
		private readonly ICustomerScaleMonitor monitor;

		/// <summary>
		/// Actual weight and state which will be sent back to caller.
		/// </summary>
		private ScaleWeight weight = new ScaleWeight( 0.0m, ScaleErrorCode.NoScaleAvailable, "label.noScaleAvailable" );

		/// <summary>
		/// Initializes a new <see cref="CustomerScaleMonitorViewModel"/>.
		/// </summary>
		/// <param name="monitor"><see cref="ICustomerScaleMonitor"/> to be monitored.</param>
		public CustomerScaleMonitorViewModel( [NotNull] ICustomerScaleMonitor monitor )
		{
			this.monitor = monitor;
		}

		/// <summary>
		/// Checks if underlying <see cref="ICustomerScaleMonitor"/> is monitoring.
		/// </summary>
		public bool IsMonitoringActive => this.monitor.MonitoringInProgress.Value;

		/// <summary>
		/// Weight and state which will be sent back to caller.
		/// </summary>
		public ScaleWeight Weight
		{
			get { return weight; }
			private set
			{
				weight = value;
				NotifyOfPropertyChange( () => Weight );
			}
		}

		/// <summary>
		/// Initializes this object and subscribes to <see cref="ICustomerScaleMonitor"/> changes.
		/// </summary>
		protected override void OnInitialize()
		{
			base.OnInitialize();

			if ( this.monitor.IsMonitoringEnabled() )
			{
				this.subscription = monitor.Subscribe( UpdateWeight );
			}
		}

		/// <summary>
		/// Called when closed.
		/// </summary>
		protected override void OnDeactivate( bool close )
		{
			base.OnDeactivate( close );
			if ( !close ) return;

			if ( this.subscription != null )
			{
				this.subscription.Dispose();
			}
		}

		/// <summary>
		/// Takes care of incoming <see cref="ScaleRead"/> and translating it to <see cref="Weight"/>.
		/// </summary>
		private void UpdateWeight( [NotNull] ScaleRead scaleRead )
		{
			try
			{
				this.communicationGuard.Check();

				if ( scaleRead is UnknownRead )
				{
					communicationGuard.Fail();
					return;
				}

				this.communicationGuard.Success();

				switch ( scaleRead )
				{
					case WeightRead read:
						UpdateWeight( read );
						break;
					case TimeoutRead read:
						UpdateWeight( read );
						break;
					case WeightOverloadRead read:
						UpdateWeight( read );
						break;
				}
			}
			catch ( SimpleGuard.CheckException )
			{
				this.communicationGuard.Fail();
				this.OnTransmissionError();
			}
		}

		/// <summary>
		/// Sets weight related variables in case a transmission error occurs.
		/// </summary>
		private void OnTransmissionError()
		{
			Weight = new ScaleWeight( 0.0m, ScaleErrorCode.TransmissionError, "ScaleErrorCode.TransmissionError" );
		}

		/// <summary>
		/// Creates a new <see cref="ScaleWeight"/> that signalizes a result from a scale.
		/// </summary>
		/// <param name="scaleRead">Scale's output</param>
		private void UpdateWeight( WeightRead scaleRead )
		{
			Weight = new ScaleWeight( scaleRead.NetWeight, ScaleErrorCode.NoError, string.Empty );
		}

		/// <summary>
		/// Creates a new <see cref="ScaleWeight"/> that signalizes a null result, usually caused due to a timeout or weight under threshold.
		/// </summary>
		/// <param name="timeoutRead">Scale's output.</param>
		private void UpdateWeight( TimeoutRead timeoutRead)
		{
			Weight = new ScaleWeight( 0.0m, ScaleErrorCode.NoError, string.Empty );
		}

		/// <summary>
		/// Creates a new <see cref="ScaleWeight"/> that signalizes a <see cref="ScaleErrorCode.WeightTooBig"/> error.
		/// </summary>
		/// <param name="weightOverloadRead">Scale's output.</param>
		private void UpdateWeight( WeightOverloadRead weightOverloadRead)
		{
			Weight = new ScaleWeight( 0.0m, ScaleErrorCode.WeightTooBig, "ScaleErrorCode.WeightTooBig" );
		}
	}
}
