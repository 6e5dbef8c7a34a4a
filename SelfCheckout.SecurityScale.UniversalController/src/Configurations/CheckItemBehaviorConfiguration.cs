using Core.Configuration;

namespace SelfCheckout.SecurityScale.UniversalController.Configurations
{
    /// <summary>Configuration for the WeightControllerBehaviors.</summary>
    internal sealed class CheckItemBehaviorConfiguration
    {
        /// <summary>Gets or sets the amount of idle time before reporting zero weight.</summary>
        public int IdleTimeBeforeReportingZeroWeight { get; set; }

        /// <summary>Gets or sets the amount of idle time before reporting multi-quantity weight.</summary>
        public int IdleTimeBeforeReportingMultiQuantityWeight { get; set; }

        /// <summary>Gets or sets the amount of idle time before reporting the "item weight unknown" message.</summary>
        public int UnknownWeightMessageDelayTime { get; set; }

        /// <summary>Gets or sets the amount of idle time before reporting the "put weight on scales" message.</summary>
        public int PutWeightOnScalesMessageDelayTime { get; set; }

        /// <summary>Gets or sets the acceptable distance between the share and the scale weight.</summary>
        public int EmbeddedWeightItemWeighingEqualityAcceptableDistance { get; set; }

        /// <summary>Initializes a new instance of the <see cref="CheckItemBehaviorConfiguration"/> class.</summary>
        public CheckItemBehaviorConfiguration()
        {
            this.IdleTimeBeforeReportingZeroWeight = 5000;
            this.IdleTimeBeforeReportingMultiQuantityWeight = 5000;
            this.PutWeightOnScalesMessageDelayTime = 2500;
            this.UnknownWeightMessageDelayTime = 2500;

            this.EmbeddedWeightItemWeighingEqualityAcceptableDistance = 30;
        }
    }
}
