/*
 * Implements ISecurityScaleDevice without touching any hardware. Each operation immediately builds
 * and returns a new result whose OperationState is Success, and ignores its arguments. No state is
 * kept between calls, so no call order is needed and Init and Dispose do nothing. Results differ
 * only in which fields they fill: some set Errors to an empty list while others leave it null, and
 * some leave Status at its default Unknown.
 */
using System.Collections.Generic;
using SelfCheckout.Devices.SecurityScales;
using Core.Configuration;
using Core.Types;

namespace SelfCheckout.GarvoTix.Devices.SecurityScale
{
    internal class NullSecurityScaleDevice : ISecurityScaleDevice
    {
        /// <summary>
        /// Nothing is held, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {

        }

        /// <summary>
        /// The configuration node is ignored, so the device needs no setup before other calls.
        /// </summary>
        public void Init(Node node)
        {
        }

        /// <summary>
        /// Reports Success for any item, quantity or weight. Weight and DeltaWeight are fixed at
        /// 50, so every check looks like a 50-unit addition, and StayToOverload stays 0.
        /// </summary>
        public CheckItemResult CheckItem(string itemCode, Decimal3 itemQuantity, int itemWeight, bool isLightItem, bool isNonWeighted)
        {
            return new CheckItemResult
            {
                OperationState = OperationResponse.OperationStateType.Success,
                Errors = new List<OperationResponse.OperationError>(),
                Status = OperationResponse.OperationStatusType.Success,
                OverloadStatus = OperationResponse.ScalesOverloadStatus.NoOverload,
                Weight = 50,
                DeltaWeight = 50
            };
        }

        /// <summary>
        /// The quantity is a long here but a Decimal3 in ForceVoidItem; both are ignored.
        /// </summary>
        public VoidItemResult VoidItem(string itemCode, long itemQuantity, bool isLightItem)
        {
            return new VoidItemResult
            {
                OperationState = OperationResponse.OperationStateType.Success,
                Errors = new List<OperationResponse.OperationError>(),
                Status = OperationResponse.OperationStatusType.Success
            };
        }

        public ForceVoidItemResult ForceVoidItem(string itemCode, Decimal3 itemQuantity)
        {
            return new ForceVoidItemResult
            {
                OperationState = OperationResponse.OperationStateType.Success,
                Errors = new List<OperationResponse.OperationError>(),
                Status = OperationResponse.OperationStatusType.Success
            };
        }

        /// <summary>
        /// Success with DeltaWeight left at 0, meaning no unexpected change is ever reported.
        /// </summary>
        public UnexpectedWeightChangeResult CheckForUnexpectedWeightChange()
        {
            return new UnexpectedWeightChangeResult()
            {
                OperationState = OperationResponse.OperationStateType.Success,
                Errors = new List<OperationResponse.OperationError>(),
                Status = UnexpectedWeightChangeResult.UnexpectedWeightChangeStatus.Success
            };
        }

        /// <summary>
        /// Status is not assigned, so it reads Unknown (0), not Success. OriginalWeight and Weight
        /// stay 0, and the weight argument is unused.
        /// </summary>
        public ExpectedWeightChangeResult CheckForExpectedWeightChange(int weight)
        {
            return new ExpectedWeightChangeResult()
            {
                OperationState = OperationResponse.OperationStateType.Success,
                Errors = new List<OperationResponse.OperationError>()
            };
        }

        /// <summary>
        /// Succeeds with an empty error list. No transaction is tracked, so EndTransaction works
        /// even without a prior StartTransaction.
        /// </summary>
        public StartTransactionResult StartTransaction()
        {
            return new StartTransactionResult()
            {
                OperationState = OperationResponse.OperationStateType.Success,
                Errors = new List<OperationResponse.OperationError>()
            };
        }

        public EndTransactionResult EndTransaction()
        {
            return new EndTransactionResult()
            {
                OperationState = OperationResponse.OperationStateType.Success,
                Errors = new List<OperationResponse.OperationError>()
            };
        }

        /// <summary>
        /// No zeroing happens; only a Success result with an empty error list is returned.
        /// </summary>
        public SoftZeroResult SoftZero()
        {
            return new SoftZeroResult()
            {
                OperationState = OperationResponse.OperationStateType.Success,
                Errors = new List<OperationResponse.OperationError>()
            };
        }

        /// <summary>
        /// Success with Status Success, but Errors is left null.
        /// </summary>
        public IsZeroResult IsZero()
        {
            return new IsZeroResult()
            {
                OperationState = OperationResponse.OperationStateType.Success,
                Status = OperationResponse.OperationStatusType.Success
            };
        }

        /// <summary>
        /// DeltaWeight stays 0 and Errors null; RemoveLastItem below returns the same shape.
        /// </summary>
        public ReturnLastItemResult ReturnLastItem()
        {
            return new ReturnLastItemResult()
            {
                OperationState = OperationResponse.OperationStateType.Success,
                Status = OperationResponse.OperationStatusType.Success
            };
        }

        public RemoveLastItemResult RemoveLastItem()
        {
            return new RemoveLastItemResult()
            {
                OperationState = OperationResponse.OperationStateType.Success,
                Status = OperationResponse.OperationStatusType.Success
            };
        }

        /// <summary>
        /// Returns a RestoreOriginalBagWeightResult with NoOverload and an empty error list. Status
        /// stays Unknown, and Weight and OriginalWeight stay 0.
        /// </summary>
        public RestoreOriginalBagWeightResult CheckForUnexpectedWeightChangeCleared()
        {
            return new RestoreOriginalBagWeightResult()
            {
                OperationState = OperationResponse.OperationStateType.Success,
                Errors = new List<OperationResponse.OperationError>(),
                OverloadStatus = OperationResponse.ScalesOverloadStatus.NoOverload
            };
        }

        /// <summary>
        /// Accepts any weight and tolerance without storing them, so a later GetWeights still
        /// returns no items.
        /// </summary>
        public SetWeightResult SetWeight(string itemCode, Decimal3 itemQuantity, int itemWeight, int itemWeightToleranceInPermille, bool isLightItem)
        {
            return new SetWeightResult()
            {
                OperationState = OperationResponse.OperationStateType.Success,
                Status = SetWeightResult.SetWeightStatus.Success
            };
        }

        /// <summary>
        /// Stores nothing; it reports Success with Errors null.
        /// </summary>
        public StoreWeightResult StoreWeight(string itemCode, Decimal3 itemQuantity, int itemWeight)
        {
            return new StoreWeightResult()
            {
                OperationState = OperationResponse.OperationStateType.Success,
                Status = StoreWeightResult.StoreWeightStatus.Success
            };
        }

        /// <summary>
        /// Items is left null, not empty, so callers enumerating it must check for null first.
        /// </summary>
        public GetWeightsResult GetWeights(string itemCode)
        {
            return new GetWeightsResult()
            {
                OperationState = OperationResponse.OperationStateType.Success,
                Status = OperationResponse.OperationStatusType.Success
            };
        }


        /// <summary>
        /// Both ClearWeights overloads return the same Success result whatever arguments they get.
        /// </summary>
        public ClearWeightsResult ClearWeights(string itemCode)
        {
            return new ClearWeightsResult()
            {
                OperationState = OperationResponse.OperationStateType.Success,
                Status = OperationResponse.OperationStatusType.Success
            };
        }

        public ClearWeightsResult ClearWeights(string itemCode, Decimal3 itemQuantity, int itemWeight)
        {
            return new ClearWeightsResult()
            {
                OperationState = OperationResponse.OperationStateType.Success,
                Status = OperationResponse.OperationStatusType.Success
            };
        }

        /// <summary>
        /// Clearing and updating tolerance both return UpdateToleranceResult with Success, and
        /// neither keeps a value.
        /// </summary>
        public UpdateToleranceResult ClearTolerance(string itemCode)
        {
            return new UpdateToleranceResult()
            {
                OperationState = OperationResponse.OperationStateType.Success,
                Status = OperationResponse.OperationStatusType.Success
            };
        }

        public UpdateToleranceResult UpdateTolerance(string itemCode, int tolerance)
        {
            return new UpdateToleranceResult()
            {
                OperationState = OperationResponse.OperationStateType.Success,
                Status = OperationResponse.OperationStatusType.Success
            };
        }

        /// <summary>
        /// The new flag value is discarded.
        /// </summary>
        public UpdateLightItemFlagResult UpdateLightItemFlag(string itemCode, bool newLightItemValue)
        {
            return new UpdateLightItemFlagResult
            {
                OperationState = OperationResponse.OperationStateType.Success,
                Status = OperationResponse.OperationStatusType.Success
            };
        }

        /// <summary>
        /// Returns a ReadWeightResult with Weight 0 and OverloadStatus NoOverload, since both are
        /// left at their defaults.
        /// </summary>
        public ReadWeightResult ConfirmCurrentBagScaleWeightOffset()
        {
            return new ReadWeightResult
            {
                OperationState = OperationResponse.OperationStateType.Success,
                Errors = new List<OperationResponse.OperationError>()
            };
        }

        /// <summary>
        /// There is never a pending operation, so this only reports Success.
        /// </summary>
        public InterruptOperationResult InterruptPendingOperation()
        {
            return new InterruptOperationResult
            {
                OperationState = OperationResponse.OperationStateType.Success,
                Errors = new List<OperationResponse.OperationError>()
            };
        }

        /// <summary>
        /// GetCurrentWeight and GetCurrentBagScaleWeight both report a weight of 0 with an empty
        /// error list.
        /// </summary>
        public ReadWeightResult GetCurrentWeight()
        {
            return new ReadWeightResult()
            {
                OperationState = OperationResponse.OperationStateType.Success,
                Errors = new List<OperationResponse.OperationError>()
            };
        }

        public ReadWeightResult GetCurrentBagScaleWeight()
        {
            return new ReadWeightResult()
            {
                OperationState = OperationResponse.OperationStateType.Success,
                Errors = new List<OperationResponse.OperationError>()
            };
        }

        /// <summary>
        /// Created once per instance. With these numbers the warning level of 25000 lies 5000 below
        /// the maximum of 30000, and the tolerance and threshold are both 30.
        /// </summary>
        public SecurityScaleDeviceSettings Settings { get; } =
            new SecurityScaleDeviceSettings(maxWeight: 30000, maxWeightWarning: 25000, globalTolerance: 30, initialThreshold: 30);
    }
}
