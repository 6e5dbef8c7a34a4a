using Core.Configuration;

namespace SelfCheckout.SecurityScale.UniversalController.Configurations
{
    /// <summary>Configuration for the WeightControllerBehaviors.</summary>
    internal sealed class UnexpectedWeightChangeBehaviorConfiguration
    {
        /// <summary>Gets or sets the max allowable ignored weight change.</summary>
        public int MaxIgnoredWeightChange { get; set; }
        
        /// <summary>Gets or sets a value indicating if ignored weight change can update the basket weight.</summary>
        public bool IgnoredWeightChangeUpdatesBasket { get; set; }

        /// <summary>Initializes a new instance of the <see cref="UnexpectedWeightChangeBehaviorConfiguration"/> class.</summary>
        public UnexpectedWeightChangeBehaviorConfiguration()
        {
            this.MaxIgnoredWeightChange = 10;
            this.IgnoredWeightChangeUpdatesBasket = true;
        }
    }
}
