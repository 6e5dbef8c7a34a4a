using CashRegister.Base.Interfaces;

namespace SelfCheckout.Drivers.Scales.Wintec.Helpers
{
    /// <summary>
    /// Security scale operation results.
    /// </summary>
    internal class ScaleResult
    {
        /// <summary>
        /// Indicates whether an operation succeeded.
        /// </summary>
        public bool Success => ErrorCode == ScaleErrorCode.Success;

        /// <summary>
        /// Operation error code.
        /// </summary>
        public ScaleErrorCode ErrorCode { get; }

        /// <summary>
        /// Creates a scale operation result.
        /// </summary>
        /// <param name="errorCode">operation error code (<see cref="ScaleErrorCode.Success"/> for succeeded operations)</param>
        protected ScaleResult(ScaleErrorCode errorCode)
        {
            ErrorCode = errorCode;
        }
    }

    /// <summary>
    /// Scale weighing operation result.
    /// </summary>
    internal class GetWeightResult : ScaleResult
    {
        /// <summary>
        /// Measured net weight (only when the operation succeeded).
        /// </summary>
        public int NetWeight { get; }


        public GetWeightResult(ScaleErrorCode errorCode)
            : base(errorCode)
        {
        }


        /// <summary>
        /// Creates a successful weighing operation result.
        /// </summary>
        /// <param name="netWeight">actual net weight</param>
        public GetWeightResult(int netWeight)
            : base(ScaleErrorCode.Success)
        {
            NetWeight = netWeight;
        }

        public override string ToString() =>
            $"{GetType().Name} - error code: {ErrorCode}; net weight: {NetWeight}";
    }

    /// <summary>
    /// Scale taring operation result.
    /// </summary>
    internal class TareResult : ScaleResult
    {
        
        /// <summary>
        /// Measured tare weight (only when the operation succeeded).
        /// </summary>
        public int TareWeight { get; }

        public TareResult(ScaleErrorCode errorCode) : base(errorCode)
        {
        }


        /// <summary>
        /// Creates a successful tare operation result.
        /// </summary>
        /// <param name="tareWeight">current tare weight</param>
        public TareResult(int tareWeight)
            : base(ScaleErrorCode.Success)
        {
            TareWeight = tareWeight;
        }

        public override string ToString() =>
            $"{GetType().Name} - error code: {ErrorCode}; tare weight: {TareWeight}";
    }


    /// <summary>
    /// Scale command execution result.
    /// </summary>
    internal class CommandExecutionResult : ScaleResult
    {
        /// <summary>
        /// Creates failed command execution result.
        /// </summary>
        /// <param name="errorCode"></param>
        public CommandExecutionResult(ScaleErrorCode errorCode)
            : base(errorCode)
        {
        }

        /// <summary>
        /// Creates succeeded command execution result.
        /// </summary>
        public CommandExecutionResult()
            : base(ScaleErrorCode.Success)
        {
        }

        public override string ToString() => $"{GetType().Name} - error code: {ErrorCode}";
    }
}
