/*
 * Settings for the history-aware unknown-weight acceptor. Defaults: 20 weighings before a weight
 * model counts as mature, and a weight tolerance of 80.
 */
namespace SelfCheckout.GarvoTix.Configurations
{
    internal sealed class UnknownWeightItemHistoryAwareAutoAcceptorConfiguration
    {
        public UnknownWeightItemHistoryAwareAutoAcceptorConfiguration()
        {
            this.NumberOfWeighingsToNameWeightModelMature = 20;
            this.WeightTolerance = 80;
        }

        public int NumberOfWeighingsToNameWeightModelMature { get; set; }

        public int WeightTolerance { get; set; }
    }
}
