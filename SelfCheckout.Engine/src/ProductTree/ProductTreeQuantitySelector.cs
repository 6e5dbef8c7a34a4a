/*
 * Asks the customer for a quantity through the value input service, using the label.enterAmount
 * text. It passes int.MaxValue as the last argument and returns the answer, which may be null,
 * unchanged.
 */
using SelfCheckout.Engine.ProductTree.Entities;
using SelfCheckout.Engine.ProductTree.Interfaces;
using SelfCheckout.Engine.Services.Interfaces;
using System.Threading.Tasks;

namespace SelfCheckout.Engine.ProductTree
{
    internal class ProductTreeQuantitySelector : IProductTreeQuantitySelector
    {
        private readonly IProvideValueService provideValueService;

        public ProductTreeQuantitySelector(IProvideValueService provideValueService) {
            this.provideValueService = provideValueService;    
        }

        public async Task<int?> ProvideQuantity(ProductTreeItem product)
        {
            int? result = await this.provideValueService.GetInt("label.enterAmount", false, null, null, int.MaxValue);

            return result;
        }
    }
}
