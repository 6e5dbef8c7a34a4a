/*
 * Text search screen over a snapshot of the tree's products, taken at construction. Every change
 * to SearchTerm and every activation runs the search handler again over the full snapshot and
 * publishes the results in SelectedItems. Picking a result hands its item to the item handler, and
 * the screen closes only when the handler reports the item as processed.
 */
using System.Collections.Generic;
using Caliburn.Micro;
using SelfCheckout.Engine.ProductTrees;
using SelfCheckout.Engine.ProductTrees.Entities;
using SelfCheckout.Engine.ProductTrees.Interfaces;

namespace SelfCheckout.Engine.ViewModels
{
    public class ProductTreeSearchViewModel : Screen
    {
        private readonly IReadOnlyList<Product> _allItems;
        private IReadOnlyList<ProductTreeSearchResultItem> _selectedItems;
        private string _searchTerm;

        private readonly IProductTreeSearchHandler _productTreeSearchHandler;
        private readonly IProductTreeItemHandler _itemHandler;

        public ProductTreeSearchViewModel(IProductTreeItem productTree, IProductTreeSearchHandler productTreeSearchHandler,
            IProductTreeItemHandler itemHandler)
        {
            _allItems = productTree.GetAllProducts();
            _productTreeSearchHandler = productTreeSearchHandler;
            _itemHandler = itemHandler;
        }

        /// <summary>
        /// Shows results for the current term as soon as the screen appears; the term is null until
        /// the user types.
        /// </summary>
        protected override void OnActivate()
        {
            Search();
        }

        /// <summary>
        /// The handler result is awaited; if it is false the screen stays open for another choice.
        /// Being async void, exceptions from ProcessItemAsync cannot be observed by the caller.
        /// </summary>
        public async void SelectProduct(ProductTreeSearchResultItem searchItem)
        {
            var processed = await _itemHandler.ProcessItemAsync(searchItem.Item);
            if (processed)
            {
                this.TryClose();
            }
        }

        private void Search()
        {
            // With no search handler, SelectedItems keeps its previous value, which is null before
            // any search.
            if (_productTreeSearchHandler != null)
            {
                this.SelectedItems = _productTreeSearchHandler.Search(_allItems, SearchTerm);
            }
        }

        public IReadOnlyList<ProductTreeSearchResultItem> SelectedItems
        {
            get => _selectedItems;
            private set
            {
                _selectedItems = value;
                NotifyOfPropertyChange(nameof(SelectedItems));
            }
        }

        public string SearchTerm
        {
            get => _searchTerm;
            // An unchanged term skips both the notification and a repeated search.
            set
            {
                if (value == _searchTerm)
                {
                    return;
                }

                _searchTerm = value;
                NotifyOfPropertyChange(nameof(SearchTerm));
                Search();
            }
        }
    }
}
