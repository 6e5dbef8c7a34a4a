using System.Linq;

namespace SelfCheckout.SecurityScale.UniversalController.Contracts
{
    /// <summary>Result of an request to add a new item to the basket</summary>
    public class AddBasketWeightResult
    {

        #region Constants

        /// <summary>Possible status codes from a AddBasketWeightRequest</summary>
        public enum AddBasketWeightStatus
        {

            /// <summary>the actual basket weight is greater than the basket and item weight change</summary>
            WeightGreater = 0x0008,

            /// <summary>the actual basket weight is less than the basket and item weight change</summary>
            WeightLess = 0x0010,

            /// <summary>Could not get weight from the scale</summary>
            WeightUnknown = 0x0020,

            /// <summary>The weight of the item was added to the basket</summary>
            Success = 0x0040,

            /// <summary>The item weight is too small to determine</summary>
            WeightTooSmall = 0x0080
        }

        #endregion Constants

        #region Properties

        /// <summary>Gets the status</summary>
        public AddBasketWeightStatus Status { get; set; }

        /// <summary>Gets the measure delta weight change</summary>
        public int DeltaWeight { get; set; }

        /// <summary>Gets the most frequent weight</summary>
        public int MostFrequentWeight { get; set; }

        /// <summary>Gets a value indicating whether the item is a local light item</summary>
        public bool IsLocalLightItem { get; set; }
        #endregion Properties

        #region Construction

        /// <summary>Initializes a new instance of the <see cref="AddBasketWeightResult" /> class.</summary>
        public AddBasketWeightResult() { }
        
        #endregion Construction

    }
}
