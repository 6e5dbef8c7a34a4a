/*
 * Shows products suggested by IProductTreeSuggestionService, matched against the tree's products
 * copied at construction. Suggestions are loaded on each activation, and later changes arrive
 * through a subscription opened on first initialization; that subscription is disposed only when
 * the screen is closed, not when it is merely deactivated. Selecting an item dispatches through a
 * visitor: a product raises a ProductTreeItemSelectedEvent marked as coming from suggestions and
 * is passed to the item handler, while groups and group links are ignored.
 */
#region using

using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using Caliburn.Micro;
using Core.Types;
using SelfCheckout.Engine.ProductTrees;
using SelfCheckout.Engine.ProductTrees.Entities;
using SelfCheckout.Engine.ProductTrees.Interfaces;
using SelfCheckout.Engine.Services;
using SelfCheckout.Engine.Services.Interfaces;
using System.Linq;

#endregion

namespace SelfCheckout.Engine.ViewModels
{
    public class ProductTreeSuggestionsViewModel : Conductor<Screen>.Collection.AllActive
    {
        private List<IProductTreeItem> suggestedItems;
        [NotNull] private readonly List<Product> allProducts;
        private readonly IProductTreeItemVisitor visitor;
        private System.IDisposable suggestedProductsSubscription;
        private readonly IProductTreeSuggestionService productTreeSuggestionService;

        public ProductTreeSuggestionsViewModel([NotNull] IProductTreeItem productTree,
            IProductTreeItemHandler itemHandler, IProductTreeSuggestionService productTreeSuggestionService)
        {
            // The products are copied to a List once, and every later suggestion lookup searches
            // this copy.
            allProducts = productTree.GetAllProducts().ToList();
            this.visitor = new ProductTreeSuggestionsItemSelectingVisitor(itemHandler);
            this.productTreeSuggestionService = productTreeSuggestionService;
        }

        [UsedImplicitly]
        public List<IProductTreeItem> SuggestedItems
        {
            get => suggestedItems;
            // Notifies on every set, even when the same list is assigned.
            set
            {
                suggestedItems = value;
                NotifyOfPropertyChange(nameof(SuggestedItems));
            }
        }

        public void SelectItem(IProductTreeItem item)
        {
            // The visitor acts on the item's runtime type, so only products lead to any action.
            item.Accept(visitor);   
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Each change replaces the whole suggestion list with the matches found in the product
            // copy.
            suggestedProductsSubscription = productTreeSuggestionService.Subscribe(change => SuggestedItems = change.FindSuggestionsInProductTree(allProducts));
        }

        protected override void OnActivate()
        {
            base.OnActivate();
            var suggestions = productTreeSuggestionService.GetSuggestions();
            SuggestedItems = suggestions.FindSuggestionsInProductTree(allProducts);
        }

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);

            if (close)
            {
                // The null check covers a close that happens before the subscription was opened.
                suggestedProductsSubscription?.Dispose();
            }
        }

        /// <summary>
        /// Overrides the product, group and group-link cases of NullProductTreeItemVisitor; only
        /// the product case does anything.
        /// </summary>
        private class ProductTreeSuggestionsItemSelectingVisitor : NullProductTreeItemVisitor
        {
            private readonly IProductTreeItemHandler itemHandler;

            /// <summary>
            /// The event is raised before processing starts. ProcessItemAsync is not awaited, so
            /// Visit returns at once and the handler's result is ignored.
            /// </summary>
            public override void Visit(Product product)
            {
                SelfCheckoutEventsHandler.HandleEvent(new ProductTreeItemSelectedEvent(product, SelectionSource.Suggestions));
                itemHandler.ProcessItemAsync(product);
            }

            public override void Visit(ProductGroup group)
            {
                // This code is not reachable because all ProductGroups are filtered out.
            }
            
            public override void Visit(ProductGroupLink groupLink)
            {
                // This code is not reachable because all ProductGroupLinks are filtered out..
            }

            public ProductTreeSuggestionsItemSelectingVisitor(IProductTreeItemHandler itemHandler)
            {
                this.itemHandler = itemHandler;
            }
        }
    }
}
