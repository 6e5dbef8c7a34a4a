namespace SelfCheckout.SecurityScale.UniversalController.Contracts
{
    /// <summary>Result of an request to perform a soft zero (zero offset) weighing scale</summary>
    public class SoftZeroResult
    {

        #region Constants

        /// <summary>Possible status codes from a SoftZeroRequest</summary>
        public enum SoftZeroStatus
        {

            /// <summary>The operation failed</summary>
            Fail = 0x0008,

            /// <summary>The operation completed successfully</summary>
            Success = 0x0040
        }

        #endregion Constants

        #region Properties

        /// <summary>Gets the status</summary>
        public SoftZeroStatus Status { get; set; }

        #endregion Properties

        #region Construction

        /// <summary>Initializes a new instance of the <see cref="SoftZeroResult" /> class.</summary>
        public SoftZeroResult() { }
        
        #endregion Construction

    }
}
