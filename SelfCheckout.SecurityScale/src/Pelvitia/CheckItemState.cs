/*
 * Checks each item being added against the security scale and keeps the outcome for a later
 * confirmation. CheckForNewWeight first decides whether the item is a light item. For a light item
 * it waits, and it may swap in a stored or live weight. It then asks the device to check the item
 * and adjusts the reported weight or delta depending on the status. The result and request it
 * stores in lastResult and lastAddRequest decide what ConfirmScalesWeight does, so that must be
 * called after CheckForNewWeight.
 */
using System;
using SelfCheckout.Devices.SecurityScales;
using SelfCheckout.SecurityScale.Pelvitia.Helpers;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Controllers.Entities;
using SelfCheckout.SecurityScale.Interfaces.Entities;
using SelfCheckout.SecurityScale.Interfaces.Helpers;

namespace SelfCheckout.SecurityScale.Pelvitia
{
	internal class CheckItemState : WeighingControllerState
    {
		private SignalItemAddRequest lastAddRequest;
		private CheckItemResult lastResult;
		private readonly IWeightManagementService weightManagementService;

		public CheckItemState(ISecurityScaleDevice securityScaleDevice, IWeightManagementService weightManagementService) : base(securityScaleDevice)
		{
			this.weightManagementService = weightManagementService;
		}

	    public override NewWeightResult CheckForNewWeight(ISecurityScaleBasket basket, SignalItemAddRequest addRequest, int itemWeight)
	    {
		    bool isLocalLightItem = IsLocalLightItem(addRequest);
		    if (isLocalLightItem)
		    {
				// Blocks the calling thread for two seconds before the device is queried; this
				// happens only for light items.
				System.Threading.Tasks.Task.Delay(new TimeSpan(0, 0, 2)).Wait();
		    }

		    // True only when the caller passed a weight of zero for a light item with a quantity
		    // above one.
		    bool isMultiQuantityLocalLightItem = IsMultiQuantityLocalLightItem(addRequest, itemWeight);

		    int weight = itemWeight;
			if (isMultiQuantityLocalLightItem)
			{
				weight = CalculateMultiQuantityLightItemWeight(addRequest);
			}

			CheckItemResult checkItemResult = SecurityScaleDevice.CheckItem(addRequest.ArticlePlu, addRequest.Quantity, weight, isLocalLightItem, WeighingHelpers.IsNonWeighedItem(addRequest.Article));
			int deltaWeight = checkItemResult.DeltaWeight;
		    int checkItemWeight = checkItemResult.Weight;

		    // Statuses other than the four below pass the device's weight and delta through
		    // unchanged.
		    switch (checkItemResult.Status)
		    {
				case OperationResponse.OperationStatusType.SmallGood:
			    case OperationResponse.OperationStatusType.SurplusGood:
				{
					if (isLocalLightItem)
					{
					    // Replaces the device delta with the live difference between the two scale
					    // readings.
					    deltaWeight = CalculateDeltaWeight();
					}
			    }
			    break;
				case OperationResponse.OperationStatusType.GoodItem:
				case OperationResponse.OperationStatusType.Confirmed:
			    {
					// Reports the weight from the request instead of the device's measured weight.
					checkItemWeight = addRequest.Weight;
					if (isMultiQuantityLocalLightItem)
					{
						SecurityScaleItem securityScaleItem = weightManagementService.GetSecurityScaleItem(addRequest);
						if (securityScaleItem.Weights.Count > 0)
						{
							// Uses the first stored unit weight times the quantity, e.g. 0.150 × 3
							// gives 0.450 before conversion back to storage form; with no stored
							// weights the request weight stays.
							checkItemWeight = (int)((Core.Types.Decimal3)((decimal)Core.Types.Decimal3.FromDBStorageType(securityScaleItem.Weights[0].Value) * (decimal)addRequest.Quantity)).ToDBStorageType();
						}
					}
			    }
				break;
			}

			lastResult = checkItemResult;
			lastAddRequest = addRequest;

		    return new NewWeightResult
		    {
				OperationState = checkItemResult.OperationState,
				Errors = Converters.Convert(checkItemResult.Errors),
				Status = checkItemResult.Status,
				OverloadStatus = checkItemResult.OverloadStatus,
				StayToOverload = checkItemResult.StayToOverload,
				Weight = checkItemWeight,
				DeltaWeight = deltaWeight
			};
		}

		/// <summary>
		/// Needs CheckForNewWeight to have run first, because it reads lastResult and
		/// lastAddRequest.
		/// </summary>
		public override ConfirmScalesWeightResult ConfirmScalesWeight()
		{
			if (lastResult.Status == OperationResponse.OperationStatusType.SurplusGood)
			{
				// SurplusGood returns an empty result and leaves the bag-scale offset unconfirmed.
				return new ConfirmScalesWeightResult();
			}
			if (lastResult.Status == OperationResponse.OperationStatusType.SmallGood && !IsLocalLightItem(lastAddRequest))
			{
				return new ConfirmScalesWeightResult();
			}
		    // Reached for SmallGood on a light item and for every other status.
		    SecurityScaleDevice.ConfirmCurrentBagScaleWeightOffset();
			return new ConfirmScalesWeightResult
			{
				OperationState = OperationResult.OperationStateType.OperationSuccessful,
			};
		}

		private bool IsMultiQuantityLocalLightItem(SignalItemAddRequest addRequest, int weight)
	    {
		    return weight == 0 && IsLocalLightItem(addRequest) && (decimal)addRequest.Quantity > (decimal)Core.Types.Decimal3.One;
	    }

		/// <summary>
		/// Without stored weights this falls back to the live difference between the scales.
		/// </summary>
		private int CalculateMultiQuantityLightItemWeight(SignalItemAddRequest addRequest)
		{
			int weight;

			SecurityScaleItem securityScaleItem = weightManagementService.GetSecurityScaleItem(addRequest);
			if (securityScaleItem.Weights.Count > 0)
			{
				weight = (int)((Core.Types.Decimal3)((decimal)Core.Types.Decimal3.FromDBStorageType(securityScaleItem.Weights[0].Value) * (decimal)addRequest.Quantity)).ToDBStorageType();
			}
			else
			{
				weight = CalculateDeltaWeight();
			}

			return weight;
		}

	    /// <summary>
	    /// The request flag wins; otherwise the stored classification must be LocWOWeight.
	    /// </summary>
	    private bool IsLocalLightItem(SignalItemAddRequest addRequest)
	    {
			if (addRequest.IsLightItem)
		    {
				return true;
		    }

		    SecurityScaleItem checkingSecurityScaleItem = weightManagementService.GetSecurityScaleItem(addRequest);
			return checkingSecurityScaleItem.ItemClassification == SecurityScaleItemClassification.LocWOWeight;
	    }

		private int CalculateDeltaWeight()
		{
			int weight = SecurityScaleDevice.GetCurrentWeight().Weight;
			ReadWeightResult readWeightResult = SecurityScaleDevice.GetCurrentBagScaleWeight();
			// Absolute difference, so readings 1200 and 950 give 250 in either order.
			return Math.Abs(weight - readWeightResult.Weight);

		}
    }
}
