/*
 * Serves product trees by name from the XML files in the configured product tree folder. The
 * constructor creates one XmlProductTreeLoader per file found, and each loader parses its file at
 * that point. Every tree request calls Refresh on the chosen loader and clears the shared image
 * cache when a tree was reloaded. Files added to the folder after construction are never picked
 * up.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Core.Types;
using SelfCheckout.Engine.Interfaces.Configurations;
using SelfCheckout.Engine.ProductTrees.Interfaces;

namespace SelfCheckout.Engine.ProductTrees
{
    internal class XmlProductTreeRepository : IProductTreeRepository
    {
        private readonly IProductTreeImageCacheInvalidator cacheInvalidator;
		private readonly List<XmlProductTreeLoader> loaders = new List<XmlProductTreeLoader>();

        public XmlProductTreeRepository(IProductTreeImageCacheInvalidator cacheInvalidator)
        {
            this.cacheInvalidator = cacheInvalidator;
            // Runs once. If the folder is missing, the list stays empty and every lookup returns
            // null.
            GetFiles().ToList().ForEach(path => loaders.Add(new XmlProductTreeLoader(path)));
        }

        public IProductTreeItem GetDefaultProductTree()
        {
            // Prefers the tree loaded from "ProductTree.xml". Otherwise it falls back to the first
            // loader, in the order Directory.GetFiles returned the files.
            return LoadTree(FindNamedTreeLoader("ProductTree") ?? loaders.FirstOrDefault());
        }

        public IProductTreeItem GetNamedProductTree(string name)
        {
            return LoadTree(FindNamedTreeLoader(name));
        }

        /// <summary>
        /// A reload of any tree clears the whole image cache, because the images used by the new
        /// XML may differ from the cached ones.
        /// </summary>
        private IProductTreeItem LoadTree(XmlProductTreeLoader loader)
        {
            if (loader == null)
            {
                return null;
            }

            if (loader.Refresh())
            {
				cacheInvalidator.Invalidate();
            }

            return loader.Tree;
        }

        private XmlProductTreeLoader FindNamedTreeLoader(string name)
        {
            // Names are compared case-sensitively. With several matching files, the first one
            // wins.
            return loaders.FirstOrDefault(loader => loader.TreeName == name);
        }

        private static string[] GetFiles()
        {
            var productTreePath = Singleton<ApplicationConfiguration>.Instance.ProductTree.ProductTreePath;

            if (!Directory.Exists(productTreePath))
            {
                return new string[0];
            }

            // The pattern "*xml" matches any name ending in xml, not just the .xml extension.
            return Directory.GetFiles(productTreePath, "*xml");
        }
    }
}
