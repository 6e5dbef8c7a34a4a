/*
 * Checks whether the scale moved by an expected amount. Each error-free reading is cached, and
 * CheckForExpectedWeightChange measures how far that reading is from the request's original weight
 * and compares the distance with the expected delta exactly, returning a new result that carries
 * the current reading on each call.
 */
using System;
using SelfCheckout.SecurityScale.UniversalController.Configurations;
using SelfCheckout.SecurityScale.UniversalController.Contracts;
using SelfCheckout.SecurityScale.UniversalController.Entities;

namespace SelfCheckout.SecurityScale.UniversalController.States
{
	public class VoidBasketWeightState: WeighingControllerState
	{
		/// <summary>
		/// Null until the first reading or NoError notification; the check reads it without a null
		/// check.
		/// </summary>
		private WeightChangedEventArgs lastWeightChangedEventArgs;
		private VoidBasketWeightBehaviorConfiguration configuration;


		private readonly object syncObject = new object();

		public VoidBasketWeightState(VoidBasketWeightBehaviorConfiguration configuration)
		{
			this.configuration = configuration;
		}

		public override ExpectedWeightChangeResult CheckForExpectedWeightChange(ExpectedWeightChangeRequest request)
		{
			// Absolute, so an increase and a decrease of the same size are treated alike.
			var weightDif = Math.Abs(LastWeightChangedEventArgs.CurrentWeight - request.OriginalWeight);

			// No tolerance applies, so only an exact match stays ChangeExact. Example: original
			// 3000, delta 400 and reading 2600 give ChangeExact; 2590 gives a distance of 410 and
			// ChangeGreater; 2610 gives 390 and ChangeLess.
			var result = ExpectedWeightChangeResult.ExpectedWeightChangeStatus.ChangeExact;

			if (weightDif > request.DeltaWeight)
			{
				result = ExpectedWeightChangeResult.ExpectedWeightChangeStatus.ChangeGreater;
			}
			if (weightDif < request.DeltaWeight)
			{
				result = ExpectedWeightChangeResult.ExpectedWeightChangeStatus.ChangeLess;
			}

			var resultWrapped = new ExpectedWeightChangeResult
			{
				Status = result,
				Weight = LastWeightChangedEventArgs.CurrentWeight
			};

			return resultWrapped;
		}

		public override void ConfirmScalesWeight()
		{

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
				LastWeightChangedEventArgs = new WeightChangedEventArgs(0);
			}
		}

		private WeightChangedEventArgs LastWeightChangedEventArgs
		{
			get { lock (syncObject) return lastWeightChangedEventArgs; }
			set { lock (syncObject) lastWeightChangedEventArgs = value; }
		}
	}
}
