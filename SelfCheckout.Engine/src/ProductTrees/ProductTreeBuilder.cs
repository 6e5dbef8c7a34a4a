/*
 * Builds a product tree in which each group is created and registered in a shared pool as soon as
 * it is declared, while its children are only recorded as deferred factories. A nested group gets
 * its own inner builder, which is returned to the caller so it can keep adding to that group until
 * Build runs. Build runs the factories in declaration order and recurses through nested builders,
 * so a link can name any group declared anywhere in the same tree, earlier or later. A group can
 * also get an automatic return link, which is placed ahead of its other children unless an
 * explicit return link or a link to itself replaces it.
 */
using System;
using System.Collections.Generic;
using SelfCheckout.Engine.ProductTrees.Entities;
using SelfCheckout.Engine.ProductTrees.Helpers;
using System.IO;
using System.Windows;
using SelfCheckout.Engine.Localization;

namespace SelfCheckout.Engine.ProductTrees
{
    /// <summary>
    /// Public front that forwards each call to one inner builder and owns the pool used by the
    /// whole tree built through it.
    /// </summary>
    class ProductTreeBuilder : IProductTreeNodeBuilder
    {
        private class InternalProductTreeBuilder : IProductTreeNodeBuilder
        {
            private readonly ProductGroup root;
            /// <summary>
            /// Child factories that run only in Build; keeping them deferred lets link targets
            /// resolve after every group has been registered.
            /// </summary>
            private readonly List<Func<ProductTreeItem>> childrenProvider = new List<Func<ProductTreeItem>>();
            /// <summary>
            /// Automatic return link made by the constructor; child factories clear it when they
            /// add their own return link or a link to this group, so the group never gets two.
            /// </summary>
            private ProductGroupLink returnChild;
            private readonly ProductTreeItemPool pool;
            /// <summary>
            /// Registers the new group in the pool before any child is added, so nested builders
            /// and link factories can find it; a null parentGroupId gives a group without parent.
            /// </summary>
            public InternalProductTreeBuilder(ProductTreeItemPool pool, string parentGroupId, string groupId, string groupName, string groupImage, Visibility visibility, bool createReturnChildAutomatically = false)
            {
                this.pool = pool;
                ProductGroup parent = parentGroupId == null ? null : pool.GetProductGroup(parentGroupId);
                this.root = new ProductGroup(parent, groupId, groupName, groupImage, visibility);
                if (createReturnChildAutomatically)
                {
                    // The automatic link goes from this group to itself, with its text from the
                    // localized resource "button.return" and its icon from a file under the
                    // application base directory.
                    this.returnChild = new ProductGroupLink(root, root, MultiLangStringFactory.Create("button.return").GetText(),
                        Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Assets/Images/ProductTreeBackIcon.png")),
                        Visibility.Visible);
                }
                pool.AddProductGroup(root);
            }

            public void AddProduct(string plu, string name, string image, string price, bool quantityRequired)
            {
                childrenProvider.Add(() => new Product(root, plu, name, image, price, quantityRequired, Visibility.Visible));
            }

            public void AddEmpty()
            {
                // Hidden placeholder with empty PLU and name that keeps a slot without showing
                // anything.
                childrenProvider.Add(() => new Product(root, string.Empty, string.Empty, null, null, false, Visibility.Hidden));
            }

            public IProductTreeNodeBuilder AddProductGroup(string groupId, string groupName, string groupImage, bool createReturnChildAutomatically)
            {
                // The child builder registers its group at once, but the group is attached here
                // only when this builder's Build runs the stored factory.
                InternalProductTreeBuilder nodeBuilder = new InternalProductTreeBuilder(pool, root.Id, groupId, groupName, groupImage, Visibility.Visible, createReturnChildAutomatically);
                childrenProvider.Add(() => nodeBuilder.Build());
                return nodeBuilder;
            }

            public IProductTreeNodeBuilder AddVirtualProductGroup(string groupId, string groupName, string groupImage, bool createReturnChildAutomatically)
            {
                InternalProductTreeBuilder nodeBuilder = new InternalProductTreeBuilder(pool, root.Id, groupId, groupName, groupImage, Visibility.Collapsed, createReturnChildAutomatically);
                childrenProvider.Add(() => nodeBuilder.Build());
                return nodeBuilder;
            }

            public void AddReturnLink(string name, string linkImage)
            {
                childrenProvider.Add(() =>
                {
                    // Runs during Build, before the automatic return link is checked, so declaring
                    // an explicit return link drops the automatic one.
                    returnChild = null;
                    return new ProductGroupLink(root, root, name, linkImage, Visibility.Visible);
                });
            }

            public void AddProductGroupLink(string linkName, string groupId, string linkImage)
            {
                childrenProvider.Add(() =>
                {
                    try
                    {
                        // Resolved at Build time, so the target may be declared after this link; a
                        // link back to this same group counts as its return link and suppresses
                        // the automatic one.
                        ProductGroup linkedGroup = pool.GetProductGroup(groupId);
                        if (ReferenceEquals(linkedGroup, root))
                        {
                            returnChild = null;
                        }
                        return new ProductGroupLink(root, linkedGroup, linkName, linkImage, Visibility.Visible);
                    }
                    catch (KeyNotFoundException)
                    {
                        // A target id missing from the pool yields a hidden empty placeholder
                        // instead of failing the whole build.
                        return new Product(root, string.Empty, string.Empty, null, null, false, Visibility.Hidden);
                    }
                });
            }

            public ProductTreeItem Build()
            {
                // Every factory must run first because some of them clear returnChild; only then
                // is it known whether the automatic link is still wanted.
                List<ProductTreeItem> children = childrenProvider.ConvertAll(f => f());
                if (returnChild != null)
                {
                    // Added before the other children, so the automatic return link becomes the
                    // group's first child.
                    root.AddChild(returnChild);
                }
                children.ForEach(c => root.AddChild(c));
                return root;
            }
        }

        private readonly InternalProductTreeBuilder internalBuilder;
        private readonly ProductTreeItemPool pool = new ProductTreeItemPool();

        /// <summary>
        /// This is root constructor
        /// </summary>
        public ProductTreeBuilder(string groupId, string groupName, string groupImage)
            : this(null, groupId, groupName, groupImage, Visibility.Visible)
        {
        }

        /// <summary>
        /// This is child constructor
        /// </summary>
        public ProductTreeBuilder(string parentGroupId, string groupId, string groupName, string groupImage, Visibility visibility, bool createReturnChildAutomatically = false)
        {
            this.internalBuilder = new InternalProductTreeBuilder(pool, parentGroupId, groupId, groupName, groupImage, visibility, createReturnChildAutomatically);
        }

        public void AddProduct(string plu, string name, string image, string price, bool quantityRequired)
        {
            internalBuilder.AddProduct(plu, name, image, price, quantityRequired);
        }

        public void AddEmpty()
        {
            internalBuilder.AddEmpty();
        }

        public IProductTreeNodeBuilder AddProductGroup(string groupId, string groupName, string groupImage, bool createReturnChildAutomatically)
        {
            return internalBuilder.AddProductGroup(groupId, groupName, groupImage, createReturnChildAutomatically);
        }

        public IProductTreeNodeBuilder AddVirtualProductGroup(string groupId, string groupName, string groupImage, bool createReturnChildAutomatically)
        {
            return internalBuilder.AddVirtualProductGroup(groupId, groupName, groupImage, createReturnChildAutomatically);
        }

        public void AddReturnLink(string name, string linkImage)
        {
            internalBuilder.AddReturnLink(name, linkImage);
        }

        public void AddProductGroupLink(string linkName, string groupId, string linkImage)
        {
            internalBuilder.AddProductGroupLink(linkName, groupId, linkImage);
        }

        public ProductTreeItem Build()
        {
            return internalBuilder.Build();
        }
    }
}
