namespace SelfCheckout.SecurityScale.UniversalController.Contracts
{
    /// <summary>Result of an request to void an item in the basket</summary>
    public class VoidBasketWeightResult
    {

        #region Constants

        /// <summary>Possible status codes from a VoidBasketWeightRequest</summary>
        public enum VoidBasketWeightStatus
        {

            /// <summary>Could not get weight from the scale</summary>
            WeightUnknown = 0x0008,

            /// <summary>The weight of the item was added to the basket</summary>
            Success = 0x0040

        }

        #endregion Constants

        #region Properties

        /// <summary>Gets the status</summary>
        public VoidBasketWeightStatus Status { get; set; }

        /// <summary>Gets the measure delta weight change</summary>
        public int DeltaWeight { get; set; }

        /// <summary>Gets a value indicating whether the item is a local light item</summary>
        public bool IsLocalLightItem { get; set; }
        #endregion Properties

        #region Construction

        /// <summary>Initializes a new instance of the <see cref="VoidBasketWeightResult" /> class.</summary>
        public VoidBasketWeightResult() { }
        
        #endregion Construction

    }
}
