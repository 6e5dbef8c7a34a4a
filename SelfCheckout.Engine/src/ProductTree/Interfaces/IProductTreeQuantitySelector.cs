/*
 * Asynchronously obtains a quantity for a product; the nullable int allows returning no quantity.
 */
using System.Threading.Tasks;
using SelfCheckout.Engine.ProductTree.Entities;

namespace SelfCheckout.Engine.ProductTree.Interfaces
{
    public interface IProductTreeQuantitySelector
    {
        Task<int?> ProvideQuantity(ProductTreeItem product);
    }
}
