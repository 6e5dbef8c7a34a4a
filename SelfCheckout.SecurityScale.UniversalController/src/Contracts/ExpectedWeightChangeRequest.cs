using System.Linq;

namespace SelfCheckout.SecurityScale.UniversalController.Contracts
{
    /// <summary>Request for the expected weight change that the scale would detect that a specific item has been added to or removed from the basket</summary>
    public class ExpectedWeightChangeRequest
    {

        #region Properties

        /// <summary>Gets the current weight</summary>
        public int OriginalWeight { get; }

        /// <summary>Gets the amount of weight change</summary>
        public int DeltaWeight { get; }

        /// <summary>Initializes a new instance of the <see cref="ExpectedWeightChangeRequest" /> class.</summary>
        public ExpectedWeightChangeRequest(int originalWeight, int deltaWeight)
        {
            this.OriginalWeight = originalWeight;
            this.DeltaWeight = deltaWeight;
        }

        #endregion Properties
    }
}
