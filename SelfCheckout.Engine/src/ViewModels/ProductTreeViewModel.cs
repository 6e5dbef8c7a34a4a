/*
 * Browses a product tree one group at a time: CurrentGroup starts at the root, and its children
 * are the items shown. SelectItem hands an item to a private visitor. For a group or a group link,
 * the visitor moves CurrentGroup there. For a product, it raises a selection event and passes the
 * product to the item handler. Back climbs to the parent, and deactivating the screen returns to
 * the root, so the next visit starts at the top.
 */
#region using

using System.Collections.Generic;
using Caliburn.Micro;
using Core.Types;
using SelfCheckout.Engine.ProductTrees;
using SelfCheckout.Engine.ProductTrees.Entities;
using SelfCheckout.Engine.ProductTrees.Interfaces;
using SelfCheckout.Engine.Services;

#endregion

namespace SelfCheckout.Engine.ViewModels
{
    /// <summary>
    /// Browses the product tree: a group (or a link to one) opens that group, a product is handed to the item handler.
    /// </summary>
    public class ProductTreeViewModel : Screen
    {
        private readonly IProductTreeItem productTree;
        private readonly IProductTreeItemVisitor visitor;
        private IProductTreeItem currentGroup;

        public ProductTreeViewModel([NotNull] IProductTreeItem productTree, IProductTreeItemHandler itemHandler)
        {
            this.productTree = productTree;
            currentGroup = productTree;
            visitor = new ProductTreeItemSelectingVisitor(this, itemHandler);
        }

        public IProductTreeItem CurrentGroup
        {
            get => currentGroup;
            // Items and CanBack are notified too, because both derive from the current group.
            set
            {
                currentGroup = value;
                NotifyOfPropertyChange(nameof(CurrentGroup));
                NotifyOfPropertyChange(nameof(Items));
                NotifyOfPropertyChange(nameof(CanBack));
            }
        }

        [UsedImplicitly]
        public IReadOnlyList<IProductTreeItem> Items => CurrentGroup.Children;

        public void SelectItem(IProductTreeItem item)
        {
            item.Accept(visitor);
        }

        /// <summary>
        /// Compares against the root by reference, so Back is disabled at the top level.
        /// </summary>
        public bool CanBack => CurrentGroup != productTree;

        public void Back()
        {
            // A group without a parent falls back to the root.
            CurrentGroup = (IProductTreeItem)CurrentGroup.Parent ?? productTree;
        }

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);
            CurrentGroup = productTree;
        }

        private class ProductTreeItemSelectingVisitor : IProductTreeItemVisitor
        {
            private readonly ProductTreeViewModel owner;
            private readonly IProductTreeItemHandler itemHandler;

            public ProductTreeItemSelectingVisitor(ProductTreeViewModel owner, IProductTreeItemHandler itemHandler)
            {
                this.owner = owner;
                this.itemHandler = itemHandler;
            }

            public void Visit(Product product)
            {
                SelfCheckoutEventsHandler.HandleEvent(new ProductTreeItemSelectedEvent(product, SelectionSource.Regular));
                // The selection event goes out before the item handler gets the product; the
                // returned task is not awaited, so Visit returns at once.
                itemHandler.ProcessItemAsync(product);
            }

            public void Visit(ProductGroup group)
            {
                owner.CurrentGroup = group;
            }

            public void Visit(ProductGroupLink groupLink)
            {
                // A link opens the linked group itself, so Back from there goes to that group's
                // own parent, not to the group that held the link.
                owner.CurrentGroup = groupLink.GroupLink;
            }
        }
    }
}
