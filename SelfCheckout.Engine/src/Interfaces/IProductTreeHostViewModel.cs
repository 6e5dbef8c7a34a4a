/*
 * Contract for a screen that hosts a ProductTreeViewModel and handles the selection of a tree item
 * asynchronously.
 */
using System.Threading.Tasks;
using SelfCheckout.Engine.ProductTrees.Interfaces;
using SelfCheckout.Engine.ViewModels;

namespace SelfCheckout.Engine.Interfaces
{
    public interface IProductTreeHostViewModel
    {
        ProductTreeViewModel ProductTreeViewModel { get; }

        Task SelectProductTreeItem(IProductTreeItem item);
    }
}
