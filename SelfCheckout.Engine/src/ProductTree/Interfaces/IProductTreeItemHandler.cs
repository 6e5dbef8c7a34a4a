/*
 * Handles product tree choices: an asynchronous bool result for a product, a group for a link, and
 * the root group.
 */
using System.Threading.Tasks;
using SelfCheckout.Engine.ProductTree.Entities;

namespace SelfCheckout.Engine.ProductTree.Interfaces
{
    public interface IProductTreeItemHandler
    {
        Task<bool> ProcessItemAsync(ProductTreeItem product);
        ProductTreeGroup ProcessGroupLink(ProductTreeGroupLink link);
        ProductTreeGroup GetRoot();
    }
}
