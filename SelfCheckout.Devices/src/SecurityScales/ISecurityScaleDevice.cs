using System;
using CashRegister.Base.Interfaces;
using Core.Types;
using SelfCheckout.Devices.Common;


namespace SelfCheckout.Devices.SecurityScales
{
    /// <summary>
    /// Represents the interface to the physical security scale connected
    /// </summary>
    public interface ISecurityScaleDevice : IDevice, IDisposable
    {

        /// <summary>
        /// Contains all the setting to be passed to the device
        /// </summary>
        SecurityScaleDeviceSettings Settings { get; } 

        /// <summary>
        /// check the weight of the item.
        /// </summary>
        /// <param name="itemCode"></param>
        /// <param name="itemQuantity"></param>
        /// <param name="itemWeight"></param>
        /// <param name="isNonWeighted"></param>
        /// <returns></returns>

        CheckItemResult CheckItem(string itemCode, Decimal3 itemQuantity, int itemWeight, bool isLightItem, bool isNonWeighted);

        /// <summary>
        /// Void an item.
        /// </summary>
        /// <param name="itemCode"></param>
        /// <param name="itemQuantity"></param>
        /// <param name="isLightItem"></param>
        /// <returns></returns>
        VoidItemResult VoidItem(string itemCode, long itemQuantity, bool isLightItem);


        /// <summary>
        /// Void an item.
        /// </summary>
        /// <param name="itemCode"></param>
        /// <param name="itemQuantity"></param>
        /// <returns></returns>
        ForceVoidItemResult ForceVoidItem(string itemCode, Decimal3 itemQuantity);


        /// <summary>
        /// Checks for an unexpected weight change since the last update of the scale.
        /// </summary>
        /// <returns></returns>
        UnexpectedWeightChangeResult CheckForUnexpectedWeightChange();

        /// <summary>
        /// Checks for an expected weight change since the last update of the scale (e.g by the bagging scale).
        /// </summary>
        /// <param name="weight"></param>
        /// <returns></returns>
        ExpectedWeightChangeResult CheckForExpectedWeightChange(int weight);

        /// <summary>
        /// Checks if weight is restored after an unexpected weight change was detected.
        /// </summary>
        /// <returns></returns>
        RestoreOriginalBagWeightResult CheckForUnexpectedWeightChangeCleared();

        /// <summary>
        /// Start the transaction in the drivers / scale.
        /// </summary>
        /// <returns></returns>
        StartTransactionResult StartTransaction();

        /// <summary>
        /// End the transaction in the drivers / scale.
        /// </summary>
        /// <returns></returns>
        EndTransactionResult EndTransaction();


        SoftZeroResult SoftZero();

        IsZeroResult IsZero();

        ReturnLastItemResult ReturnLastItem();

        RemoveLastItemResult RemoveLastItem();

        SetWeightResult SetWeight(string itemCode, Decimal3 itemQuantity, int itemWeight, int itemWeightToleranceInPermille, bool isLightItem);

        StoreWeightResult StoreWeight(string itemCode, Decimal3 itemQuantity, int itemWeight);

        GetWeightsResult GetWeights(string itemCode);

        ClearWeightsResult ClearWeights(string itemCode);

        ClearWeightsResult ClearWeights(string itemCode, Decimal3 itemQuantity, int itemWeight);

        UpdateToleranceResult ClearTolerance(string itemCode);

        UpdateToleranceResult UpdateTolerance(string itemCode, int tolerance);

        UpdateLightItemFlagResult UpdateLightItemFlag(string itemCode, bool newLightItemValue);

        /// <summary>
        /// Read the weight from the bag scale
        /// </summary>
        /// <returns></returns>
        ReadWeightResult ConfirmCurrentBagScaleWeightOffset();

        /// <summary>
        /// Interrupt operation currently waiting for a weight on the scale
        /// </summary>
        InterruptOperationResult InterruptPendingOperation();

        /// <summary>
        /// Read the weight witn decimals from the scale. Just for testing purpose.
        /// </summary>
        /// <returns></returns>
        ReadWeightResult GetCurrentWeight();

        /// <summary>
        /// Read the weight from the bag scale
        /// </summary>
        /// <returns></returns>
        ReadWeightResult GetCurrentBagScaleWeight();
    }
}
