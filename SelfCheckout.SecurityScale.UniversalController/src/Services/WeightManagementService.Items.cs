/*
 * Looks up security scale items for the universal controller, while all weight, tolerance and
 * light-item updates are no-ops. The string lookup wraps the code in a SecurityScaleItemKey, and
 * the add-request lookup picks a code and looks it up again.
 */
using Core.Types;
using SelfCheckout.SecurityScale.Interfaces.Entities;

namespace SelfCheckout.SecurityScale.UniversalController.Services
{
    /// <summary>Item weights of the universal controller: the weight-learning server keeps them, so they are read only here.</summary>
    internal partial class WeightManagementService
    {
        /// <inheritdoc />
        public SecurityScaleItem GetSecurityScaleItem(string itemCode)
        {
            return this.GetSecurityScaleItem(new SecurityScaleItemKey(itemCode));
        }

        /// <inheritdoc />
        public SecurityScaleItem GetSecurityScaleItem(SignalItemAddRequest addRequest)
        {
            int embeddedWeight;
            // An item with an embedded weight is looked up by its full PLU and any other item by
            // its plain article PLU. The embedded weight that is read out is not used.
            return this.GetSecurityScaleItem(addRequest.IsWeighingItemWithEmbeddedWeight(out embeddedWeight) ? addRequest.ArticleFullPlu : addRequest.ArticlePlu);
        }

        /// <inheritdoc />
        public void ClearWeights(string itemCode)
        {
        }

        /// <inheritdoc />
        public void ClearWeights(string itemCode, Decimal3 quantity, int weight)
        {
        }

        /// <inheritdoc />
        public void ClearTolerance(string itemCode)
        {
        }

        /// <inheritdoc />
        public void UpdateTolerance(string itemCode, int tolerance)
        {
        }

        /// <inheritdoc />
        public void UpdateLightItem(string itemCode, bool newLightItemValue)
        {
        }
    }
}
