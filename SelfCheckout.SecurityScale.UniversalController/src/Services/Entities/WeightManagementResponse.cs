/*
 * Base class giving CheckWeightResponse and CommitWeightResponse their Success flag.
 */
using Newtonsoft.Json;

namespace SelfCheckout.SecurityScale.UniversalController.Services.Entities
{
    public abstract class WeightManagementResponse
    {
        public bool Success { get; set; }
    }
}
