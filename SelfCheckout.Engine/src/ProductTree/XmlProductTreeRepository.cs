/*
 * Creates one loader for each XML file found in the product tree folder at construction, then
 * serves trees from those loaders by name. Every request refreshes the chosen loader first. When
 * the file was reloaded, the image cache is invalidated so changed images are read again. Files
 * added to the folder afterwards are not picked up.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SelfCheckout.Engine.ProductTree.Interfaces;


namespace SelfCheckout.Engine.ProductTree
{
    internal class XmlProductTreeRepository : IProductTreeRepository
    {
        private readonly List<XmlProductTreeLoader> _loaders;
        private readonly IProductTreeImageCacheInvalidator _cacheInvalidator;

        public XmlProductTreeRepository(IProductTreeImageCacheInvalidator cacheInvalidator)
        {
            _cacheInvalidator = cacheInvalidator;
            var files = GetFiles();
            var loaders = new List<XmlProductTreeLoader>(files.Length);
            foreach (var file in files) loaders.Add(new XmlProductTreeLoader(file));
            _loaders = loaders;
        }

        public IProductTree GetDefaultProductTree()
        {
            // The tree named "ProductTree" is preferred; otherwise the first file found is used,
            // or null is returned when the folder had no files.
            var defaultLoader = FindNamedTreeLoader("ProductTree") ?? _loaders.FirstOrDefault();
            return LoadTree(defaultLoader);
        }

        public IProductTree GetNamedProductTree(string name)
        {
            return LoadTree(FindNamedTreeLoader(name));
        }

        private IProductTree LoadTree(XmlProductTreeLoader loader)
        {
            if (loader == null) return null;
            if (loader.Refresh()) _cacheInvalidator.Invalidate();
            return loader.Tree;
        }

        private XmlProductTreeLoader FindNamedTreeLoader(string name)
        {
            // The name comparison is exact and case-sensitive.
            return _loaders.FirstOrDefault(loader => loader.TreeName == name);
        }

        private static string[] GetFiles()
        {
            var dir = ProductTreeHelpers.GetProductTreePath();
            // A missing folder yields no loaders, so every lookup returns null.
            if (!Directory.Exists(dir)) return new string[0];
            return Directory.GetFiles(dir, "*xml");
        }
    }
}
