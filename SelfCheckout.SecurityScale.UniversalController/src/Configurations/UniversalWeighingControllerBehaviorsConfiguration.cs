using Core.Configuration;

namespace SelfCheckout.SecurityScale.UniversalController.Configurations
{
    /// <summary>Configuration for the WeightControllerBehaviors.</summary>
    internal sealed class UniversalWeighingControllerBehaviorsConfiguration
    {
        /// <summary>Gets or sets the acceptable distance between the share and the scale weight.</summary>
        public int WeighingEqualityAcceptableDistance { get; set; }

        /// <summary>If SecurityScaleItem is listed as a light item (LE values) and is under (MaxLightItemWeight), perform item verification</summary>
        public int MaxLightItemWeight { get; set; }

        public UnexpectedWeightChangeBehaviorConfiguration UnexpectedWeightChange { get; set; }

        public CheckItemBehaviorConfiguration CheckItem { get; set; }

        /// <summary>Initializes a new instance of the <see cref="UniversalWeighingControllerBehaviorsConfiguration"/> class.</summary>
        public UniversalWeighingControllerBehaviorsConfiguration()
        {
            this.WeighingEqualityAcceptableDistance = 10;
            this.MaxLightItemWeight = 30;

            this.CheckItem = new CheckItemBehaviorConfiguration();
            this.UnexpectedWeightChange = new UnexpectedWeightChangeBehaviorConfiguration();
        }
    }
}
