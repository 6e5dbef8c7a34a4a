/*
 * Watches for weight appearing or disappearing unexpectedly while the basket should be stable.
 * Each error-free reading is cached; CheckForUnexpectedWeightChange compares it with Basket.Weight
 * under the configured tolerance and reports Success, UnexpectedAdd or UnexpectedRemove with the
 * absolute gap, reusing one result object across calls.
 */
using System;
using SelfCheckout.SecurityScale.UniversalController.Configurations;
using SelfCheckout.SecurityScale.UniversalController.Contracts;
using SelfCheckout.SecurityScale.UniversalController.Entities;

namespace SelfCheckout.SecurityScale.UniversalController.States
{
	public class GuardBasketWeightState: WeighingControllerState
	{
		/// <summary>
		/// Null until the first reading or NoError notification after Activate; the check
		/// dereferences it, so one of those must arrive before CheckForUnexpectedWeightChange is
		/// called.
		/// </summary>
		private WeightChangedEventArgs lastWeightChangedEventArgs;

		private readonly GuardBasketWeightBehaviorConfiguration configuration;

		private readonly object syncObject = new object();

		private readonly GuardBasketWeightResult result = new GuardBasketWeightResult
		{
			Status = GuardBasketWeightResult.GuardBasketWeightStatus.Success,
			DeltaWeight = 0
        };

		public GuardBasketWeightState(GuardBasketWeightBehaviorConfiguration configuration)
        {
			this.configuration = configuration;
		}

		/// <summary>
		/// Example: basket 2000 and a reading of 2150 outside tolerance give UnexpectedAdd with
		/// delta 150; a reading of 1900 gives UnexpectedRemove with delta 100.
		/// </summary>
		public override GuardBasketWeightResult CheckForUnexpectedWeightChange()
		{
			if (IsCurrentWeighingAcceptable())
			{
				result.Status = GuardBasketWeightResult.GuardBasketWeightStatus.Success;
			}
			else if (LastWeightChangedEventArgs.CurrentWeight > Basket.Weight)
			{
				result.Status = GuardBasketWeightResult.GuardBasketWeightStatus.UnexpectedAdd;
			}
			else if (LastWeightChangedEventArgs.CurrentWeight < Basket.Weight)
			{
				result.Status = GuardBasketWeightResult.GuardBasketWeightStatus.UnexpectedRemove;
			}

			// Set on every call, even on Success, so a reading inside tolerance still reports its
			// small gap.
			result.DeltaWeight = Math.Abs(LastWeightChangedEventArgs.CurrentWeight - Basket.Weight);

			return result;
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
				// Resets the cached reading to 0 when communication returns; until the next weight
				// event, the check compares 0 with Basket.Weight.
				LastWeightChangedEventArgs = new WeightChangedEventArgs(0);
			}
		}

		private bool IsCurrentWeighingAcceptable()
		{
			return Interfaces.Helpers.WeighingHelpers.IsWeighingForFixedToleranceAcceptable(Basket.Weight, LastWeightChangedEventArgs.CurrentWeight, configuration.WeighingEqualityAcceptableDistance);
		}

		private WeightChangedEventArgs LastWeightChangedEventArgs
		{
			get { lock (syncObject) return lastWeightChangedEventArgs; }
			set { lock (syncObject) lastWeightChangedEventArgs = value; }
		}
	}
}
