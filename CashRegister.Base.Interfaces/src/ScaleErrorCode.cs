/*
 * Error codes a scale reading can carry, where NoError and its aliases mean a valid reading.
 */
namespace CashRegister.Base.Interfaces
{
    /// <summary>
    /// Error reported by a scale or its driver. NoError (and its synonyms) means a valid reading.
    /// </summary>
    public enum ScaleErrorCode
    {
        /// <summary>
        /// None, NoFailure, Success and NotSet are aliases of zero, so all five compare equal, a
        /// switch cannot tell them apart, and ToString of zero may print any of these names.
        /// </summary>
        NoError = 0,
        None = NoError,
        NoFailure = NoError,
        Success = NoError,
        NotSet = NoError,

        /// <summary>
        /// Numbering resumes after zero, so Failure is 1, GeneralError 2, and each later member is
        /// one more than the one before; none of them shares a value.
        /// </summary>
        Failure,
        GeneralError,
        Unknown,
        UnknownError,
        UnknownFailure,
        SpecificError,
        Internal,
        EnvironmentError,
        ScaleMalfunction,
        Calibrate,

        NoScale,
        NoScaleAvailable,
        NoResponse,
        NotResponding,
        CommunicationError,
        ConnectionError,
        TransmissionError,
        ProtocolError,
        DeviceCommunicationFailure,
        BadMagellanMessage,

        Overload,
        ScaleOverloaded,
        FailureOverload,
        FailureUnderload,
        WeightExceeded,
        WeightTooBig,
        WeightTooSmall,
        WeightAboveMaximum,
        WeightBelowMinimum,
        ExceededMaxValue,
        BelowMinValue,
        UnderZeroWeight,
        InvalidWeightZero,
        ScalesNotZeroed,
        Empty,

        ReadingWeight,
        ReadingWeightTimeout,
        TimeoutStableRead,
        WeightReadCancelled,
        NoWaitPossible,
        NoWeightChange,
        WeightDoesntChange,
        UnknowWeight,
        WeightProcessingError
    }
}
