/*
 * Provides cached, name-sorted flat lists of every product or group below a tree item, and a way
 * to copy a subtree into a standalone tree without a parent. The flat lists come from a visitor
 * that walks the tree depth first and keeps the nodes of one type, leaving out the starting node;
 * each list is computed on first request and then kept in a static dictionary keyed by the item.
 * Copying runs in two phases. Visiting the whole subtree first creates and registers every copied
 * group in a fresh pool, and only afterwards are children built and attached, so links inside the
 * copy can point at the copied groups.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SelfCheckout.Engine.ProductTrees.Entities;
using SelfCheckout.Engine.ProductTrees.Helpers;
using SelfCheckout.Engine.ProductTrees.Interfaces;
using System.Windows;

namespace SelfCheckout.Engine.ProductTrees
{
    public static class ProductTreeItemExtensions
    {
        /// <summary>
        /// Filled once per item on first request and never refreshed, so later changes to a tree do
        /// not show up in the cached lists.
        /// </summary>
        private static readonly Dictionary<IProductTreeItem, IReadOnlyList<Product>> AllProducts = new Dictionary<IProductTreeItem, IReadOnlyList<Product>>();
        private static readonly Dictionary<IProductTreeItem, IReadOnlyList<ProductGroup>> AllGroups = new Dictionary<IProductTreeItem, IReadOnlyList<ProductGroup>>();

        public static IReadOnlyList<Product> GetAllProducts(this IProductTreeItem item)
        {
            if (!AllProducts.ContainsKey(item))
            {
                AllProducts.Add(item, PrepareAllProducts(item));
            }
            return AllProducts[item];
        }

        public static IReadOnlyList<ProductGroup> GetAllGroups(this IProductTreeItem item)
        {
            if (!AllGroups.ContainsKey(item))
            {
                AllGroups.Add(item, PrepareAllGroups(item));
            }
            return AllGroups[item];
        }

        /// <summary>
        /// An item that already has no parent is returned as it is, not copied.
        /// </summary>
        public static IProductTreeItem ToProductTree(this IProductTreeItem item)
        {
            if (item.Parent == null)
            {
                return item;
            }
            DeleteParent deleteParentVisitor = new DeleteParent();
            item.Accept(deleteParentVisitor);
            return deleteParentVisitor.Result;
        }

        private class DeleteParent : IProductTreeItemVisitor
        {
            private readonly ProductTreeItemPool pool = new ProductTreeItemPool();
            public IProductTreeItem Result { get; private set; }

            public void Visit(Product product)
            {
                Result = new Product(null, product.Plu, product.Name, product.Image, product.Price, product.QuantityRequired, product.Visible);
            }

            public void Visit(ProductGroup group)
            {
                ProductGroup newGroup = new ProductGroup(null, group.Id, group.Name, group.Image, group.Visible);
                // Registering the copied root lets links inside the copy resolve to it.
                pool.AddProductGroup(newGroup);
                List<Func<IProductTreeItem>> childrenProvider = new List<Func<IProductTreeItem>>();
                foreach (IProductTreeItem children in group.Children)
                {
                    // Each child is visited at once, which creates and registers every group below
                    // it; the build lambdas run only after the loop, when the whole subtree is in
                    // the pool.
                    RebuildProductTree changeParent = new RebuildProductTree(pool, newGroup);
                    children.Accept(changeParent);
                    childrenProvider.Add(() => changeParent.Build());
                }

                childrenProvider.ForEach(f => newGroup.AddChild(f()));
                Result = newGroup;
            }

            public void Visit(ProductGroupLink groupLink)
            {
                // A link used as the root has no group to point to, so it becomes a visible
                // product with the link's name and image and an empty PLU.
                Result = new Product(null, string.Empty, groupLink.Name, groupLink.Image, null, false, Visibility.Visible);
            }

            /// <summary>
            /// Records how to build the copy of one node under a new parent; group copies are
            /// created and registered during the visit, and everything else is created in Build.
            /// </summary>
            private class RebuildProductTree : IProductTreeItemVisitor
            {
                private Func<ProductTreeItem> elementProvider;
                private readonly ProductTreeItemPool pool;
                private readonly ProductGroup parent;

                public RebuildProductTree(ProductTreeItemPool pool, ProductGroup parent)
                {
                    this.pool = pool;
                    this.parent = parent;
                }

                /// <summary>
                /// Must follow Accept, because the provider it calls is set by one of the Visit
                /// methods.
                /// </summary>
                public IProductTreeItem Build()
                {
                    return elementProvider();
                }

                public void Visit(Product product)
                {
                    elementProvider = () => new Product(parent, product.Plu, product.Name, product.Image, product.Price, product.QuantityRequired, product.Visible);
                }

                public void Visit(ProductGroup group)
                {
                    ProductGroup newGroup = new ProductGroup(parent, group.Id, group.Name, group.Image, group.Visible);
                    pool.AddProductGroup(newGroup);
                    List<Func<IProductTreeItem>> childrenProvider = new List<Func<IProductTreeItem>>();
                    foreach (IProductTreeItem children in group.Children)
                    {
                        RebuildProductTree changeParent = new RebuildProductTree(pool, newGroup);
                        children.Accept(changeParent);
                        childrenProvider.Add(() => changeParent.Build());
                    }

                    elementProvider = () =>
                    {
                        // Children are attached only when the copy is built, in their original
                        // order.
                        childrenProvider.ForEach(f => newGroup.AddChild(f()));
                        return newGroup;
                    };
                }

                public void Visit(ProductGroupLink groupLink)
                {
                    elementProvider = () =>
                    {
                        try
                        {
                            // Looks up the target's copy by the original group's id, so a link
                            // inside the subtree points at the copied group, not the original.
                            ProductGroup linkedGroup = pool.GetProductGroup(groupLink.GroupLink.Id);
                            return new ProductGroupLink(parent, linkedGroup, groupLink.Name, groupLink.Image, Visibility.Visible);
                        }
                        catch (System.Exception)
                        {
                            // If the lookup throws, the link becomes a visible plain product with
                            // the link's name and image and no PLU.
                            return new Product(parent, string.Empty, groupLink.Name, groupLink.Image, null, false, Visibility.Visible);
                        }
                    };
                }
            }
        }

        /// <summary>
        /// Collects every node of type T below the starting node in depth-first pre-order, leaving
        /// out the starting node; visibility is not checked, so hidden placeholders and collapsed
        /// groups are included.
        /// </summary>
        private class FlatViewBuilder<T> : NullProductTreeItemVisitor where T : ProductTreeItem
        {
            private readonly IProductTreeItem root;
            private readonly List<T> view = new List<T>();
            public IEnumerable<T> Result => view;

            public FlatViewBuilder(IProductTreeItem root)
            {
                this.root = root;
            }

            public override void Visit(Product product)
            {
                if (!ReferenceEquals(product, root))
                {
                    T tempProduct = product as T;
                    if (tempProduct != null)
                    {
                        view.Add(tempProduct);
                    }
                }
            }

            public override void Visit(ProductGroup group)
            {
                if (!ReferenceEquals(group, root))
                {
                    T tempGroup = group as T;
                    if (tempGroup != null)
                    {
                        view.Add(tempGroup);
                    }
                }

                // Recurses into every group whether or not it is a T, so products in nested
                // subgroups are found.
                foreach (IProductTreeItem child in group.Children)
                {
                    child.Accept(this);
                }
            }
        }

        private static IReadOnlyList<Product> PrepareAllProducts(IProductTreeItem root)
        {
            FlatViewBuilder<Product> viewBuilder = new FlatViewBuilder<Product>(root);
            root.Accept(viewBuilder);
            List<Product> resultList = viewBuilder.Result.ToList();
            // Sorted case-insensitively by name under the current UI culture, so placeholders with
            // empty names come first; List.Sort is not stable, so equal names may come out in any
            // order.
            resultList.Sort((i1, i2) => string.Compare(i1.Name, i2.Name, CultureInfo.CurrentUICulture, CompareOptions.IgnoreCase));
            return resultList;
        }

        private static IReadOnlyList<ProductGroup> PrepareAllGroups(IProductTreeItem root)
        {
            FlatViewBuilder<ProductGroup> viewBuilder = new FlatViewBuilder<ProductGroup>(root);
            root.Accept(viewBuilder);
            List<ProductGroup> resultList = viewBuilder.Result.ToList();
            resultList.Sort((i1, i2) => string.Compare(i1.Name, i2.Name, CultureInfo.CurrentUICulture, CompareOptions.IgnoreCase));
            return resultList;
        }
    }
}
