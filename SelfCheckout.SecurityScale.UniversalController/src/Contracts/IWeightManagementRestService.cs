/*
 * WeightManagementService asks here whether a per-item weight fits a barcode, and separately
 * reports an accepted weight with its quantity.
 */
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.UniversalController.Services.Entities;

namespace SelfCheckout.SecurityScale.UniversalController.Contracts
{
    public interface IWeightManagementRestService
    {
        IsWeightAcceptableResult IsWeightAcceptable(string barcode, long weight);
        void SignalWeightAccepted(string barcode, long weight, long quantity);
    }
}
