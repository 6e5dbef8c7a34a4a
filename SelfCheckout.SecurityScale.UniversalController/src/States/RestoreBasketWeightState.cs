/*
 * Checks whether the scale has returned to the basket's expected weight after an unexpected
 * change, or lets the caller accept the current reading instead.
 * CheckForUnexpectedWeightChangeCleared compares the cached error-free reading with Basket.Weight
 * under the configured tolerance and updates and returns one shared result; ConfirmScalesWeight
 * instead records the signed gap on the basket as unrelated weight.
 */
using System;
using SelfCheckout.SecurityScale.Interfaces.Helpers;
using SelfCheckout.SecurityScale.UniversalController.Configurations;
using SelfCheckout.SecurityScale.UniversalController.Contracts;
using SelfCheckout.SecurityScale.UniversalController.Entities;

namespace SelfCheckout.SecurityScale.UniversalController.States
{
	public class RestoreBasketWeightState: WeighingControllerState
	{
		/// <summary>
		/// Null until the first reading or NoError notification after Activate; both public methods
		/// read it without a check.
		/// </summary>
		private WeightChangedEventArgs lastWeightChangedEventArgs;

		private readonly RestoreBasketWeightBehaviorConfiguration configuration;

		private readonly object syncObject = new object();

		private readonly RestoreBasketWeightResult result = new RestoreBasketWeightResult
		{
			Status = RestoreBasketWeightResult.RestoreBasketWeightStatus.Success,
			DeltaWeight = 0
        };

		public RestoreBasketWeightState(RestoreBasketWeightBehaviorConfiguration configuration)
        {
			this.configuration = configuration;
		}

		/// <summary>
		/// Example: basket 2000 and a reading of 2040 beyond tolerance give WeightGreater with
		/// delta 40; a reading of 1960 gives WeightLess with delta 40.
		/// </summary>
		public override RestoreBasketWeightResult CheckForUnexpectedWeightChangeCleared()
		{
			if (IsCurrentWeighingAcceptable())
			{
				result.Status = RestoreBasketWeightResult.RestoreBasketWeightStatus.Success;
			}
			else if (LastWeightChangedEventArgs.CurrentWeight > Basket.Weight)
			{
				result.Status = RestoreBasketWeightResult.RestoreBasketWeightStatus.WeightGreater;
			}
			else if (LastWeightChangedEventArgs.CurrentWeight < Basket.Weight)
			{
				result.Status = RestoreBasketWeightResult.RestoreBasketWeightStatus.WeightLess;
			}

			result.DeltaWeight = Math.Abs(LastWeightChangedEventArgs.CurrentWeight - Basket.Weight);

			return result;
		}

		public override void ConfirmScalesWeight()
		{
			// Signed, unlike the absolute delta above: a reading of 2300 against basket 2000
			// passes +300, and a reading of 1800 passes -200.
			var weightDif = LastWeightChangedEventArgs.CurrentWeight - Basket.Weight;
			Basket.AddUnrelatedWeight(weightDif);
		}

		protected override void OnActivate()
		{
			
		}

		protected override void OnDeactivate()
		{
			
		}

		protected override void HandleWeightChange(WeightChangedEventArgs args)
		{
			LastWeightChangedEventArgs = args;
		}

		protected override void HandleScaleError(ScaleErrorEventArgs args)
		{
			// Scales communication has been restored.
			if (args.Error == global::CashRegister.Base.Interfaces.ScaleErrorCode.NoError)
			{
				// A change back to NoError zeroes the cached reading until the next weight event
				// arrives.
				LastWeightChangedEventArgs = new WeightChangedEventArgs(0);
			}
		}

		private bool IsCurrentWeighingAcceptable()
		{
			return WeighingHelpers.IsWeighingForFixedToleranceAcceptable(Basket.Weight, LastWeightChangedEventArgs.CurrentWeight, configuration.WeighingEqualityAcceptableDistance);
		}

		private WeightChangedEventArgs LastWeightChangedEventArgs
		{
			get { lock (syncObject) return lastWeightChangedEventArgs; }
			set { lock (syncObject) lastWeightChangedEventArgs = value; }
		}
	}
}
