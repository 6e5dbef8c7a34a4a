/*
 * Processes a selected Product asynchronously and reports the outcome as a bool.
 */
using System.Threading.Tasks;
using SelfCheckout.Engine.ProductTrees.Entities;

namespace SelfCheckout.Engine.ProductTrees.Interfaces
{
    public interface IProductTreeItemHandler
    {
        Task<bool> ProcessItemAsync(Product product);
    }
}
