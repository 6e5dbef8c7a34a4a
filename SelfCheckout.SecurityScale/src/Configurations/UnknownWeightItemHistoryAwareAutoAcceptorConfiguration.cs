namespace SelfCheckout.SecurityScale.Configurations
{
    /// <summary>
    /// History aware unknown weight item acceptor configuration.
    /// </summary>
    internal sealed class UnknownWeightItemHistoryAwareAutoAcceptorConfiguration
    {
        /// <summary>The weight model is mature after <see cref="NumberOfWeighingsToNameWeightModelMature"/> are passed.</summary>
        public int NumberOfWeighingsToNameWeightModelMature { get; set; }

        /// <summary>Tolerance in gram when determining if a weight belongs to the same weight model.</summary>
        public int WeightTolerance { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="UnknownWeightItemHistoryAwareAutoAcceptorConfiguration"/> class 
        /// with default values.
        /// </summary>
        public UnknownWeightItemHistoryAwareAutoAcceptorConfiguration()
        {
            NumberOfWeighingsToNameWeightModelMature = 20;
            WeightTolerance = 80;
        }
    }
}
