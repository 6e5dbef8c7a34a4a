/*
 * Defines the result objects that security scale operations return. Every result extends
 * OperationResponse, which carries an overall OperationState and a list of OperationError entries.
 * Most subclasses add a Status from the shared OperationStatusType, while
 * UnexpectedWeightChangeResult, SetWeightResult and StoreWeightResult declare their own status
 * enums. Results that read the scale also carry an overload state, StayToOverload and weights. No
 * type here sets a default beyond the language's, so unset enums are 0 and unset lists are null.
 */
using System;
using System.Collections.Generic;

namespace SelfCheckout.Devices.SecurityScales
{
    public class OperationResponse
    {
        /// <summary>
        /// Overall outcome of a call. Each non-zero member is a distinct power of two, and Unknown
        /// = 0 is what an unassigned OperationState holds.
        /// </summary>
        public enum OperationStateType
        {
            Unknown = 0,
            Failed = 1,
            NotSupported = 2,
            PartiallySuccess = 4,
            InProgress = 8,
            Success = 16
        }

        /// <summary>
        /// Detailed status shared by most result types. Members are powers of two up to 8192, with
        /// Unknown = 0 as the value of a result whose Status was never assigned.
        /// </summary>
        public enum OperationStatusType
        {
            Unknown = 0,
            GeneralError = 1,
            ItemNotFound = 2,
            ItemWeightNotFound = 4,
            ItemWeightGreater = 8,
            ItemWeightLess = 16,
            FinishedByTimeout = 32,
            Success = 64,
            WrongOperation = 128,
            ScalesNotEmpty = 256,
            OperationInterrupted = 512,
            NoLightItemFlag = 1024,
            HasLightWeights = 2048,
            HasNonLightWeights = 4096,
            InvalidOperationResult = 8192
        }

        /// <summary>
        /// Written in hex; NoOverload is 0, so a result that never sets OverloadStatus reads as
        /// NoOverload.
        /// </summary>
        public enum ScalesOverloadStatus
        {
            NoOverload = 0x0000,
            SoonOverloadedWeight = 0x0001,
            OverloadedWeight = 0x0002
        }

        /// <summary>
        /// Defaults to Unknown (0) until assigned, because the property has no initializer.
        /// </summary>
        public OperationStateType OperationState { get; set; }

        /// <summary>
        /// Not initialized here, so it stays null unless the producer assigns a list.
        /// NullSecurityScaleDevice, for example, leaves it null on IsZero, SetWeight and
        /// GetWeights, so readers should test for null before enumerating.
        /// </summary>
        public List<OperationError> Errors { get; set; }

        /// <summary>
        /// One error entry: a numeric code plus a text and an extended text, both of which may be
        /// null when not assigned.
        /// </summary>
        public class OperationError
        {
            public int ErrorCode { get; set; }

            public string ErrorText { get; set; }

            public string ExtendedError { get; set; }
        }
    }

    public class CheckItemResult : OperationResponse
    {
        /// <summary>
        /// Uses the shared OperationStatusType, so a successful check is Success = 64.
        /// </summary>
        public OperationStatusType Status { get; set; }
        /// <summary>
        /// Reported together with StayToOverload. Both come from the same reading as Weight.
        /// </summary>
        public ScalesOverloadStatus OverloadStatus { get; set; }
        public int StayToOverload { get; set; }
        public int Weight { get; set; }
        /// <summary>
        /// Change attributed to this check. NullSecurityScaleDevice reports 50 here, the same as
        /// Weight.
        /// </summary>
        public int DeltaWeight { get; set; }
    }

    /// <summary>
    /// VoidItemResult and ForceVoidItemResult have the same shape but remain separate types, so
    /// each device method returns its own result type.
    /// </summary>
    public class VoidItemResult : OperationResponse
    {
        public OperationStatusType Status { get; set; }
    }

    public class ForceVoidItemResult : OperationResponse
    {
        public OperationStatusType Status { get; set; }
    }

    public class UnexpectedWeightChangeResult : OperationResponse
    {
        /// <summary>
        /// A separate enum whose values do not match OperationStatusType: Success is 8 here but 64
        /// there, so values must not be cast between the two.
        /// </summary>
        public enum UnexpectedWeightChangeStatus
        {
            Unknown = 0,
            GeneralError = 1,
            UnexpectedRemove = 2,
            UnexpectedAdd = 4,
            Success = 8
        }

        public UnexpectedWeightChangeStatus Status { get; set; }
        /// <summary>
        /// Sign is not enforced here; the status member, UnexpectedRemove or UnexpectedAdd, tells
        /// the direction.
        /// </summary>
        public int DeltaWeight { get; set; }
    }

    /// <summary>
    /// Carries both the weight before and after the change, so a reader can compare OriginalWeight
    /// with Weight.
    /// </summary>
    public class ExpectedWeightChangeResult : OperationResponse
    {
        public OperationStatusType Status { get; set; }
        public int OriginalWeight { get; set; }
        public int Weight { get; set; }
    }

    /// <summary>
    /// StartTransactionResult, EndTransactionResult, SoftZeroResult and InterruptOperationResult
    /// add nothing, so only OperationState and Errors describe their outcome.
    /// </summary>
    public class StartTransactionResult : OperationResponse
    {
    }

    public class EndTransactionResult : OperationResponse
    {
    }

    public class SoftZeroResult : OperationResponse
    {
    }

    public class InterruptOperationResult : OperationResponse
    {
    }

    public class GetWeightsResult : OperationResponse
    {
        /// <summary>
        /// One stored item record, holding its weight history in Weights and a count in
        /// WeightsCount that is set separately from the list.
        /// </summary>
        public class StoredItem
        {
            /// <summary>
            /// One remembered weight of an item: Value is the weight for Quantity units, and
            /// FrequencyCounter records how often it was seen.
            /// </summary>
            public class StoredWeight
            {
                public int Value { get; set; }
                public int Quantity { get; set; }
                public int FrequencyCounter { get; set; }
                public DateTime UpdateTime { get; set; }
            }

            public string ItemCode { get; set; }
            /// <summary>
            /// Nullable, so null means the item has no tolerance of its own as opposed to a
            /// tolerance of 0.
            /// </summary>
            public int? Tolerance { get; set; }
            public bool IsLightItem { get; set; }
            public int WeightsCount { get; set; }
            public DateTime UpdateTime { get; set; }
            public List<StoredWeight> Weights { get; set; }
        }

        public OperationStatusType Status { get; set; }
        /// <summary>
        /// Null unless the producer assigns it; NullSecurityScaleDevice leaves it null.
        /// </summary>
        public List<StoredItem> Items { get; set; }
    }

    public class ReadWeightResult : OperationResponse
    {
        /// <summary>
        /// Same trio of overload fields as CheckItemResult, without a Status.
        /// </summary>
        public ScalesOverloadStatus OverloadStatus { get; set; }
        public int StayToOverload { get; set; }
        public int Weight { get; set; }
    }

    public class ClearWeightsResult : OperationResponse
    {
        public OperationStatusType Status { get; set; }
    }

    public class UpdateToleranceResult : OperationResponse
    {
        public OperationStatusType Status { get; set; }
    }

    public class UpdateLightItemFlagResult : OperationResponse
    {
        public OperationStatusType Status { get; set; }
    }

    public class IsZeroResult : OperationResponse
    {
        public OperationStatusType Status { get; set; }
    }

    public class RemoveLastItemResult : OperationResponse
    {
        public OperationStatusType Status { get; set; }
        public int DeltaWeight { get; set; }
    }

    public class ReturnLastItemResult : OperationResponse
    {
        public OperationStatusType Status { get; set; }
        public int DeltaWeight { get; set; }
    }

    /// <summary>
    /// Adds OriginalWeight to the read-weight fields so the restored weight can be set against the
    /// earlier one.
    /// </summary>
    public class RestoreOriginalBagWeightResult : OperationResponse
    {
        public OperationStatusType Status { get; set; }
        public ScalesOverloadStatus OverloadStatus { get; set; }
        public int StayToOverload { get; set; }
        public int Weight { get; set; }
        public int OriginalWeight { get; set; }
    }

    public class SetWeightResult : OperationResponse
    {
        /// <summary>
        /// Own enum in which Success is 32, unlike the 64 of OperationStatusType.
        /// </summary>
        public enum SetWeightStatus
        {
            Unknown = 0,
            GeneralError = 1,
            WeightRequired = 2,
            NotLightItem = 4,
            NotLightWeight = 8,
            Success = 32
        }

        public SetWeightStatus Status { get; set; }
    }

    public class StoreWeightResult : OperationResponse
    {
        /// <summary>
        /// Like SetWeightStatus but with ItemNotFound = 16 and no GeneralError member, so generic
        /// failures have no dedicated value here.
        /// </summary>
        public enum StoreWeightStatus
        {
            Unknown = 0,
            WeightRequired = 2,
            NotLightItem = 4,
            NotLightWeight = 8,
            ItemNotFound = 16,
            Success = 32
        }

        public StoreWeightStatus Status { get; set; }
    }
}
