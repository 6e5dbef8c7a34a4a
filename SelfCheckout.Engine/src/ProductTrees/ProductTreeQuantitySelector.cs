/*
 * Asks the value-input service for a whole-number quantity with the "label.enterAmount" prompt and
 * hands its answer back unchanged, including a null result.
 */
using System.Threading.Tasks;
using SelfCheckout.Engine.ProductTrees.Entities;
using SelfCheckout.Engine.ProductTrees.Interfaces;
using SelfCheckout.Engine.Services.Interfaces;

namespace SelfCheckout.Engine.ProductTrees
{
    class ProductTreeQuantitySelector : IProductTreeQuantitySelector
    {
        private readonly IProvideValueService provideValueService;

        public ProductTreeQuantitySelector(IProvideValueService provideValueService)
        {
            this.provideValueService = provideValueService;
        }

        public async Task<int?> ProvideQuantity(Product product)
        {
            return await provideValueService.GetInt("label.enterAmount", InputValueType.QuantityWithoutDecimalPart, null);
        }
    }
}
