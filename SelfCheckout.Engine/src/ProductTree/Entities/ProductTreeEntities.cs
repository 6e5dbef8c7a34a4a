/*
 * Defines the immutable node kinds of an on-screen product tree: sellable products, groups with
 * child nodes, links that name a target group by id, tabs, blank placeholders and return buttons.
 * Each implements IProductTreeItem with a name, an image and a WPF Visibility, which a view can
 * use to show, collapse or hide the tile. Groups nest by holding child lists, while links and tabs
 * refer to groups only through id strings. Values are fixed at construction, except the text of
 * tabs and return buttons, which is looked up on every read.
 */
using System.Collections.Generic;
using System.Windows;
using SelfCheckout.Engine.Localization;

namespace SelfCheckout.Engine.ProductTree.Entities
{
    public sealed class ProductTreeItem : IProductTreeItem
    {
        private readonly string _plu;
        private readonly string _name;
        private readonly string _image;
        private readonly string _price;
        private readonly bool _quantityRequired;
        private readonly Visibility _visibility;
        /// <summary>
        /// Price is kept as display text rather than a number, and visibility defaults to Visible.
        /// </summary>
        public ProductTreeItem(string plu, string name, string image, string price, bool quantityRequired, Visibility visibility = Visibility.Visible)
        {
            _plu = plu;
            _name = name;
            _image = image;
            _price = price;
            _quantityRequired = quantityRequired;
            _visibility = visibility;
        }

  
        public string Plu => _plu;

        public string Name => _name;

        public string Image => _image;

        public Visibility Visible => _visibility;

        public string Price => _price;

        public bool QuantityRequired => _quantityRequired;

        public override string ToString()
        {
            return $"{Plu} {Name}";
        }
    }

    public sealed class ProductTreeGroup : IProductTreeItem
    {
        private readonly string _name;
        private readonly string _image;
        private readonly string _id;
        private readonly string _parent;
        private readonly bool _isVirtual;
        private readonly IReadOnlyList<IProductTreeItem> _children;

        public ProductTreeGroup(string name, IReadOnlyList<IProductTreeItem> children, string image, string id = null, string parent = null, bool isVirtual = false)
        {
            _name = name;
            // A null child list becomes an empty list, so Children is never null.
            _children = children ?? new List<IProductTreeItem>();
            _image = image;
            _id = id;
            _parent = parent;
            _isVirtual = isVirtual;
        }

        public string Name => _name;

        public string Id => _id;
        public string Parent => _parent;

        public string Image => _image;

        public IReadOnlyList<IProductTreeItem> Children => _children;

        public bool IsVirtual => _isVirtual;

        /// <summary>
        /// Virtual groups are Collapsed, so they take no layout space, while ordinary groups are
        /// shown.
        /// </summary>
        public Visibility Visible => IsVirtual ? Visibility.Collapsed : Visibility.Visible;
    }

    /// <summary>
    /// Group holds the id string of the target group, not the group object itself.
    /// </summary>
    public sealed class ProductTreeGroupLink : IProductTreeItem
    {
        private readonly string _name;
        private readonly string _image;
        private readonly string _group;

        public ProductTreeGroupLink(string name, string image, string group)
        {
            _name = name;
            _image = image;
            _group = group;
        }

        public string Name => _name;

        public string Image => _image;

        public Visibility Visible => Visibility.Visible;
        public string Group => _group;
    }

    public sealed class ProductTreeTab : IProductTreeItem
    {
        private readonly IDictionary<string, string> translations;

        /// <summary>
        /// The tab's link uses tabId as its name and linkId as the target group id, with an empty
        /// image.
        /// </summary>
        public ProductTreeTab(string linkId, string tabId, IDictionary<string, string> label)
        {
            Link = new ProductTreeGroupLink(tabId, string.Empty, linkId);
            this.translations = label;
        }

        public override string ToString()
        {
            return Name;
        }
        public ProductTreeGroupLink Link { get; }

        public string Name
        {
            get
            {
                // Lookup order is a culture-neutral "label" key first, then the current culture
                // name such as "en-US", and finally the "[TAB NAME]" placeholder when neither key
                // exists or no dictionary was given.
                if (translations != null)
                {
                    if (translations.ContainsKey("label")) return translations["label"];
                    var currentCulture = TranslationSource.Instance.CurrentCulture.Name;
                    if (translations.ContainsKey(currentCulture)) return translations[currentCulture];
                }
                return "[TAB NAME]";
            }
        }

        public string Image { get; }

        public Visibility Visible => Visibility.Visible;
    }

    /// <summary>
    /// Blank placeholder: Hidden keeps its layout slot but draws nothing, and Name and Image are
    /// always null.
    /// </summary>
    public sealed class EmptyIProductTreeItem : IProductTreeItem
    {
        public string Name { get; }

        public string Image { get; }

        public Visibility Visible => Visibility.Hidden;
    }

    public sealed class ProductTreeReturnLink : Caliburn.Micro.PropertyChangedBase, IProductTreeItem
    {
        private readonly string _name;
        private readonly string _image;

        public ProductTreeReturnLink(string name, string image)
        {
            _name = name;
            _image = image;
        }

        /// <summary>
        /// _name is a translation key, read through TranslationSource on every access, so the text
        /// follows the current language.
        /// </summary>
        public string Name => TranslationSource.Instance[_name];

        public string Image => _image;

        public Visibility Visible => Visibility.Visible;
    }
}
