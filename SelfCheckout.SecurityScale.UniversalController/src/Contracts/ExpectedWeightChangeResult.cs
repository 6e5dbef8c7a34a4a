using System.Linq;

namespace SelfCheckout.SecurityScale.UniversalController.Contracts
{
    /// <summary>Result of an request for the expected weight change that the scale would detect that a specific item has been added to or removed from the basket</summary>
    public class ExpectedWeightChangeResult
    {

        #region Constants

        /// <summary>Possible status codes from a ExpectedWeightChangeRequest</summary>
        public enum ExpectedWeightChangeStatus
        {

            /// <summary>the actual change in weight includes more weight (Ex. more items were added to the basket)</summary>
            ChangeGreater = 0x0008,

            /// <summary>the actual change in weight is less than the change in weight (Ex. items were removed from the basket)</summary>
            ChangeLess = 0x0010,

            /// <summary>the actual change in weight reported was the same as the expected change</summary>
            ChangeExact = 0x0040

        }

        #endregion Constants

        #region Properties

        /// <summary>Gets the result status</summary>
        public ExpectedWeightChangeStatus Status { get; set; }

        /// <summary>Gets the actual weight to from the previous request</summary>
        public int Weight { get; set; }

        #endregion Properties

        #region Construction

        /// <summary>Initializes a new instance of the <see cref="ExpectedWeightChangeResult" /> class.</summary>
        public ExpectedWeightChangeResult() { }
        
        #endregion Construction

    }
}
