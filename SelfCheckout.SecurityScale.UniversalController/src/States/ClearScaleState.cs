/*
 * Reports whether the scale is empty while the state is active: every error-free reading is
 * compared with zero under the configured tolerance and the verdict is stored, and ClearScale
 * returns that stored verdict without reading the scale itself.
 */
using SelfCheckout.SecurityScale.UniversalController.Configurations;
using SelfCheckout.SecurityScale.UniversalController.Contracts;
using SelfCheckout.SecurityScale.UniversalController.Entities;

namespace SelfCheckout.SecurityScale.UniversalController.States
{
	public class ClearScaleState: WeighingControllerState
	{
		private readonly ClearScaleBehaviorConfiguration configuration;
		/// <summary>
		/// One instance, starting at Success, is updated in place and returned by every ClearScale
		/// call.
		/// </summary>
		private readonly ClearScaleResult result = new ClearScaleResult
		{
			Status = ClearScaleResult.ClearScaleStatus.Success
		};

		public ClearScaleState(ClearScaleBehaviorConfiguration configuration)
		{
			this.configuration = configuration;
		}

		public override ClearScaleResult ClearScale()
		{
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
			// The reading is tested against 0 with the configured distance, 10 by default, so a
			// small residual load may still count as Success, as WeighingHelpers decides.
			result.Status = Interfaces.Helpers.WeighingHelpers.IsWeighingForFixedToleranceAcceptable(args.CurrentWeight, 0, configuration.WeighingEqualityAcceptableDistance)
					? ClearScaleResult.ClearScaleStatus.Success
					: ClearScaleResult.ClearScaleStatus.Fail;
		}

		protected override void HandleScaleError(ScaleErrorEventArgs args)
		{
			// Scales communication has been restored.
			if (args.Error == global::CashRegister.Base.Interfaces.ScaleErrorCode.NoError)
			{
				// After the error code changes back to NoError, or on the first NoError event, the
				// status resets to Success until the next reading arrives.
				result.Status = ClearScaleResult.ClearScaleStatus.Success;
			}
		}
	}
}
