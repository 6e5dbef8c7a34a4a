namespace SelfCheckout.SecurityScale.UniversalController.Contracts
{
    /// <summary>Result of an request to protect the weight change in the basket</summary>
    public class GuardBasketWeightResult
    {

        #region Constants

        /// <summary>Possible status codes from a GuardBasketWeightRequest</summary>
        public enum GuardBasketWeightStatus
        {

            /// <summary>Unexpected removal detected</summary>
            UnexpectedRemove = 0x0002,

            /// <summary>Unexpected addition detected</summary>
            UnexpectedAdd = 0x0004,

            /// <summary>The operation completed successfully</summary>
            Success = 0x0008,
        }

        #endregion Constants

        #region Properties

        /// <summary>Gets the status</summary>
        public GuardBasketWeightStatus Status { get; set; }

        /// <summary>Gets the delta weight change</summary>
        public int DeltaWeight { get; set; }

        #endregion Properties

        #region Construction

        /// <summary>Initializes a new instance of the <see cref="GuardBasketWeightResult" /> class.</summary>
        public GuardBasketWeightResult() { }
        
        #endregion Construction

    }
}
