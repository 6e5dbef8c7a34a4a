/*
 * Declares the security scale device operations, each returning its own result type. They cover
 * transaction start and end, item checks, voids and returns, per-item weight storage and
 * tolerance, zeroing, and current weight reads.
 */
using SelfCheckout.Devices.SecurityScales;

namespace SelfCheckout.GarvoTix.Devices.SecurityScale
{
    using Core.Types;

    public interface ISecurityScaleDevice
    {
        SecurityScaleDeviceSettings Settings { get; }

        /// <summary>
        /// Takes the quantity as Decimal3, like ForceVoidItem and SetWeight, while VoidItem takes a
        /// long quantity.
        /// </summary>
        CheckItemResult CheckItem(string itemCode, Decimal3 itemQuantity, int itemWeight, bool isLightItem, bool isNonWeighted);

        VoidItemResult VoidItem(string itemCode, long itemQuantity, bool isLightItem);

        ForceVoidItemResult ForceVoidItem(string itemCode, Decimal3 itemQuantity);

        UnexpectedWeightChangeResult CheckForUnexpectedWeightChange();

        ExpectedWeightChangeResult CheckForExpectedWeightChange(int weight);

        RestoreOriginalBagWeightResult CheckForUnexpectedWeightChangeCleared();

        StartTransactionResult StartTransaction();

        EndTransactionResult EndTransaction();

        SoftZeroResult SoftZero();

        IsZeroResult IsZero();

        ReturnLastItemResult ReturnLastItem();

        RemoveLastItemResult RemoveLastItem();

        /// <summary>
        /// Unlike CheckItem, takes an explicit per-item tolerance alongside the weight.
        /// </summary>
        SetWeightResult SetWeight(string itemCode, Decimal3 itemQuantity, int itemWeight, int itemWeightToleranceInPermille, bool isLightItem);

        StoreWeightResult StoreWeight(string itemCode, Decimal3 itemQuantity, int itemWeight);

        GetWeightsResult GetWeights(string itemCode);

        /// <summary>
        /// One overload matches on the item code alone; the one below also takes a quantity and
        /// weight.
        /// </summary>
        ClearWeightsResult ClearWeights(string itemCode);

        ClearWeightsResult ClearWeights(string itemCode, Decimal3 itemQuantity, int itemWeight);

        /// <summary>
        /// Shares UpdateToleranceResult with UpdateTolerance, so callers handle both the same way.
        /// </summary>
        UpdateToleranceResult ClearTolerance(string itemCode);

        UpdateToleranceResult UpdateTolerance(string itemCode, int tolerance);

        UpdateLightItemFlagResult UpdateLightItemFlag(string itemCode, bool newLightItemValue);

        /// <summary>
        /// Returns ReadWeightResult, the same type as the two weight reads below.
        /// </summary>
        ReadWeightResult ConfirmCurrentBagScaleWeightOffset();

        InterruptOperationResult InterruptPendingOperation();

        ReadWeightResult GetCurrentWeight();

        ReadWeightResult GetCurrentBagScaleWeight();
    }
}
