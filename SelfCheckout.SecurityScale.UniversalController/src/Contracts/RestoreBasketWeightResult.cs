namespace SelfCheckout.SecurityScale.UniversalController.Contracts
{
    /// <summary>Result of an request to restore the item weight in the basket</summary>
    public class RestoreBasketWeightResult
    {

        #region Constants

        /// <summary>Possible status codes from a VoidBasketWeightRequest</summary>
        public enum RestoreBasketWeightStatus
        {

            /// <summary>the actual basket weight is greater than the basket and item weight change</summary>
            WeightGreater = 0x0008,

            /// <summary>the actual basket weight is less than the basket and item weight change</summary>
            WeightLess = 0x0010,

            /// <summary>The weight of the item was subtracted from the basket</summary>
            Success = 0x0040,
        }

        #endregion Constants

        #region Properties

        /// <summary>Gets the status</summary>
        public RestoreBasketWeightStatus Status { get; set; }

        /// <summary>Gets the measure delta weight change</summary>
        public int DeltaWeight { get; set; }

        #endregion Properties

        #region Construction

        /// <summary>Initializes a new instance of the <see cref="RestoreBasketWeightResult" /> class.</summary>
        public RestoreBasketWeightResult() { }
        
        #endregion Construction

    }
}
