/*
 * Wraps a product tree item handler so that processing an item first asks the hosting screen to
 * close and then hands the item to the wrapped handler.
 */
using System.Threading.Tasks;
using Caliburn.Micro;
using SelfCheckout.Engine.ProductTrees.Entities;
using SelfCheckout.Engine.ProductTrees.Interfaces;

namespace SelfCheckout.Engine.ViewModels.Tools
{
    public class CloseHostOnProductTreeItemProcessingDecorator : IProductTreeItemHandler
    {
        private readonly IProductTreeItemHandler decorated;
        private readonly IClose viewModel;

        public CloseHostOnProductTreeItemProcessingDecorator(IProductTreeItemHandler decorated, IClose viewModel)
        {
            this.decorated = decorated;
            this.viewModel = viewModel;
        }

        public Task<bool> ProcessItemAsync(Product product)
        {
            // The close request is queued on the UI thread and is not awaited, so the returned
            // task reflects only the wrapped handler's result.
            Execute.OnUIThreadAsync(() => viewModel.TryClose());
            return decorated.ProcessItemAsync(product);
        }
    }
}
