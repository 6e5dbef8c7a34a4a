/*
 * Asks asynchronously for a product quantity; the result is nullable, so callers must handle no
 * quantity.
 */
using System.Threading.Tasks;
using SelfCheckout.Engine.ProductTrees.Entities;

namespace SelfCheckout.Engine.ProductTrees.Interfaces
{
    public interface IProductTreeQuantitySelector
    {
        Task<int?> ProvideQuantity(Product product);
    }
}
