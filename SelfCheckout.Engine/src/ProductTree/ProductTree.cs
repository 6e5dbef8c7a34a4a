/*
 * Builds read-only views over a product tree whose root group is given at construction. The flat
 * lists of products and of groups are both gathered by one recursive walk from the root, sorted by
 * name and cached on first access. Tabs are rebuilt from the global configuration on every read,
 * with labels mapped to languages known to the translation source.
 */
using SelfCheckout.Engine.ProductTree.Entities;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Linq;
using SelfCheckout.Engine.Localization;
using System.Globalization;
using Core.Configuration;

namespace SelfCheckout.Engine.ProductTree
{
    public class ProductTree : Interfaces.IProductTree
    {
        private readonly ProductTreeGroup _root;
        /// <summary>
        /// Both caches stay null until first read and are never reset, so they reflect the tree and
        /// the UI culture as they were at that moment.
        /// </summary>
        private IReadOnlyList<ProductTreeItem> _allProducts;
        private IReadOnlyList<ProductTreeGroup> _allGroups;

        public ProductTree(ProductTreeGroup root)
        {
            _root = root;
        }

        public ProductTreeGroup Root => _root;

        public IReadOnlyList<ProductTreeItem> AllProducts => _allProducts ?? (_allProducts = PrepareAllProducts());

        public IReadOnlyList<ProductTreeGroup> AllGroups => _allGroups ?? (_allGroups = PrepareAllGroups());

        /// <summary>
        /// Rebuilt from configuration on every access; an absent or childless ProductTreeTabs node
        /// yields an empty list.
        /// </summary>
        public IReadOnlyList<ProductTreeTab> TreeTabs
        {
            get
            {
                var result = new List<ProductTreeTab>();
                if(Core.Configuration.Config.Root.HasNode("ProductTreeTabs"))
                {
                    if(Core.Configuration.Config.Root["ProductTreeTabs"].HasChildren)
                    {
                        foreach(Node item in Core.Configuration.Config.Root["ProductTreeTabs"].Children)
                        {
                            // Only children named Item become tabs; other child nodes are skipped.
                            if(((ValueNode)item).Name == "Item")
                            {
                                // Missing TreeGroupId or Id nodes leave these as empty strings
                                // rather than null.
                                var treeGroupId = string.Empty;
                                var id = string.Empty;

                                var label = new Dictionary<string, string>();

                                if(item.HasNode("TreeGroupId"))
                                {
                                    treeGroupId = (((ValueNode)item["TreeGroupId"])?.GetString());
                                }
                                if(item.HasNode("Id"))
                                {
                                    id = (((ValueNode)item["Id"])?.GetString());
                                }

                                // A label is read in one of two forms: child nodes named by
                                // language, or a single value holding JSON.
                                if(item.HasNode("Label"))
                                {
                                    if(item["Label"].HasChildren)
                                    {
                                        foreach(Node labelNode in item["Label"].Children)
                                        {
                                            // Child names that match no known language are
                                            // dropped. A repeated language makes Add throw, and
                                            // that exception is not caught here.
                                            var langCode = TranslationSource.Instance.FindMatchingLang(((ValueNode)labelNode).Name);
                                            if(langCode != null)
                                            {
                                                label.Add(langCode.Name, ((ValueNode)labelNode).GetString()?.Trim());
                                            }
                                        }
                                    }
                                    else
                                    {
                                        var labelValue = ((ValueNode)item["Label"])?.GetString()?.Trim();


                                        try
                                        {
                                            // Expects an array of objects with lang and text, e.g.
                                            // [{"lang":"en","text":"Fruit"}] stores Fruit under
                                            // the Name of the language matched for en.
                                            var json = JsonConvert.DeserializeObject<IList<IDictionary<string, string>>>(labelValue);

                                            foreach(var translation in json)
                                            {
                                                if(translation != null && translation.ContainsKey("lang") && translation.ContainsKey("text"))
                                                {
                                                    var langCode = TranslationSource.Instance.FindMatchingLang(translation["lang"]);
                                                    if(langCode != null)
                                                    {
                                                        label.Add(langCode.Name, translation["text"]);
                                                    }
                                                }
                                            }
                                        }
                                        catch
                                        {
                                            // Any exception in the JSON branch lands here,
                                            // including a non-JSON value, a null value or a
                                            // repeated language. The raw text is then kept under
                                            // the key label, and entries added before the failure
                                            // remain.
                                            label.Add("label", labelValue);
                                        }
                                    }
                                }

                                var tab = new ProductTreeTab(treeGroupId, id, label);
                                result.Add(tab);
                            }
                        }
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Sort is case-insensitive in the current UI culture and not stable, so items with equal
        /// names may appear in any order.
        /// </summary>
        private IReadOnlyList<ProductTreeItem> PrepareAllProducts()
        {
            var result = Flatten<ProductTreeItem>(_root).ToList();
            result.Sort((i1, i2) => String.Compare(i1.Name, i2.Name, CultureInfo.CurrentUICulture, CompareOptions.IgnoreCase));
            return result;
        }

        private IReadOnlyList<ProductTreeGroup> PrepareAllGroups()
        {
            var result = Flatten<ProductTreeGroup>(_root).ToList();
            result.Sort((i1, i2) => String.Compare(i1.Name, i2.Name, CultureInfo.CurrentUICulture, CompareOptions.IgnoreCase));
            return result;
        }

        /// <summary>
        /// Depth-first pre-order walk: each matching child is yielded before the contents of its
        /// own subgroup. The root itself is never yielded.
        /// </summary>
        private static IEnumerable<T> Flatten<T>(ProductTreeGroup group) where T : IProductTreeItem
        {
            foreach (var child in group.Children)
            {
                if (child is T t)
                    yield return t;
                if (child is ProductTreeGroup childGroup)
                    foreach (var inner in Flatten<T>(childGroup))
                        yield return inner;
            }
        }
    }
}
