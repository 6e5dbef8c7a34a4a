/*
 * Result of a weight check, holding a local and a global verification result alongside the
 * inherited Success flag.
 */
namespace SelfCheckout.SecurityScale.UniversalController.Services.Entities
{
    public class CheckWeightResponse : WeightManagementResponse
    {
        public WeightVerificationResult LocalWeightVerificationResult { get; set; }
        public WeightVerificationResult GlobalWeightVerificationResult { get; set; }
    }

    public class WeightVerificationResult
    {
        public int Distance { get; set; }
        public int Threshold { get; set; }
        public bool Success { get; set; }
        public int Tolerance { get; set; }
        public int Weight { get; set; }
        public WeightRange NearestWeightRange { get; set; }
        public int TopHitsWeight { get; set; }
        /// <summary>
        /// Keyed by string rather than int, so keys must be parsed before comparing them with
        /// Weight or the range bounds.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, int> WeightsToHitsMap { get; set; }
    }

    public class WeightRange
    {
        public int Size { get; set; }
        public int Minimum { get; set; }
        public int Maximum { get; set; }
        public int Count { get; set; }
    }
}
