/*
 * Parses a product tree XML document into a root ProductTreeGroup named after the tree. Child
 * elements are mapped by local name to products, groups, virtual groups, group links, return
 * buttons and empty tiles, and any other element is ignored. Groups recurse into their own
 * children and get a return button inserted first, unless they already contain a Return element or
 * set noAutoUpNode to true.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using SelfCheckout.Engine.ProductTree.Entities;


namespace SelfCheckout.Engine.ProductTree
{
    public static class XmlProductTreeReader
    {
        public static ProductTreeGroup Read(Stream xmlStream, string name)
        {
            if (xmlStream == null) throw new ArgumentNullException(nameof(xmlStream));
            // Malformed XML makes XDocument.Load throw, and the exception propagates to the
            // caller.
            var document = XDocument.Load(xmlStream);
            if (document.Root == null) throw new ArgumentNullException("root");

            // The document root adds no attributes of its own: its children become the root
            // group's children, and the root group gets no image, id or automatic return button.
            var rootGroup = new ProductTreeGroup(name, ReadChildren(document.Root).ToList(), null);
            return rootGroup;
        }

        /// <summary>
        /// This is a lazy iterator, so elements are read only as the caller enumerates them.
        /// </summary>
        private static IEnumerable<IProductTreeItem> ReadChildren(XElement root)
        {
            foreach (var element in root.Elements())
                if (element.Name.LocalName == "Product")
                    yield return ReadProductNode(element);
                else if (element.Name.LocalName == "ProductGroup" || element.Name.LocalName == "VirtualProductGroup")
                {
                    // Parent is the id attribute of the enclosing element, so top-level groups get
                    // null when the document root has no id.
                    var parent = root?.Attribute("id")?.Value;
                    yield return ReadGroupNode(element, parent);
                }
                else if (element.Name.LocalName == "Return")
                    yield return ReadReturnNode(element);
                else if (element.Name.LocalName == "ProductGroupLink")
                    yield return ReadLinkNode(element);
                else if (element.Name.LocalName == "Empty")
                    yield return ReadEmptyNode(element);
        }

        private static ProductTreeReturnLink ReadReturnNode(XElement element)
        {
            // Return buttons carry the translation key "button.return" as their name.
            return new ProductTreeReturnLink("button.return", ReadImageAttribute(element));
        }
        private static ProductTreeGroup ReadGroupNode(XElement element, string parent)
        {
            var name = string.Empty;
            var showName = element.Attribute("showName");
            // The name is kept when showName is absent or parses as true; "false" or unparsable
            // text leaves it empty.
            if (showName == null || bool.TryParse(showName?.Value, out var res) && res)
            {
                name = element.Attribute("name")?.Value;
            }
            var id = element.Attribute("id")?.Value;

            // Only a value that parses as true suppresses the automatic return button.
            var foundBackNode = bool.TryParse(element.Attribute("noAutoUpNode")?.Value, out var avoidBackNode) && avoidBackNode;
            var image = ReadImageAttribute(element);

            var children = new List<IProductTreeItem>();
            var hasBackItem = false;
            foreach (var item in ReadChildren(element))
            {
                children.Add(item);
                if (!hasBackItem && item is ProductTreeReturnLink) hasBackItem = true;
            }

            if (!hasBackItem && !foundBackNode)
                children.Insert(0, new ProductTreeReturnLink("button.return", Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Assets/Images/ProductTreeBackIcon.png"))));

            // VirtualProductGroup elements are read like ProductGroup and differ only in the
            // isVirtual flag, which collapses them on screen.
            var isVirtual = element.Name.LocalName == "VirtualProductGroup";
            return new ProductTreeGroup(name, children, image, id, parent, isVirtual);
        }

        private static ProductTreeItem ReadProductNode(XElement element)
        {
            var name = string.Empty;
            var showName = element.Attribute("showName");
            if (showName == null || bool.TryParse(showName?.Value, out var res) && res)
            {
                name = element.Attribute("name")?.Value;
            }

            var price = string.Empty;
            var showPrice = element.Attribute("showPrice");
            if (showPrice == null || bool.TryParse(showPrice?.Value, out var res2) && res2)
            {
                price = element.Attribute("price")?.Value;
            }

            var nodeValue = element.Attribute("quantityRequired");
            var quantityRequired = false;
            // A missing or unparsable quantityRequired stays false.
            if (nodeValue != null && bool.TryParse(nodeValue.Value, out var res3))
            {
                quantityRequired = res3;
            }

            // plu and name are both required even when showName hides the name; a missing one
            // throws and aborts the whole read.
            if (element.Attribute("plu") == null || element.Attribute("name") == null)
            {
                throw new ArgumentNullException(element.GetType().Name);
            }
            
            return new ProductTreeItem(element.Attribute("plu")?.Value, name, ReadImageAttribute(element), price, quantityRequired);
        }

        private static ProductTreeGroupLink ReadLinkNode(XElement element)
        {
            var name = string.Empty;
            var showName = element.Attribute("showName");
            if (showName == null || bool.TryParse(showName?.Value, out var res) && res)
            {
                name = element.Attribute("name")?.Value;
            }
            var iconAttribute = element.Attribute("icon");
            var groupAttribute = element.Attribute("groupId");
            // A link's image comes only from icon, not from image, and groupId names the target
            // group.
            return new ProductTreeGroupLink(name, iconAttribute?.Value, groupAttribute?.Value);
        }

        private static EmptyIProductTreeItem ReadEmptyNode(XElement element)
        {
            return new EmptyIProductTreeItem();
        }
        /// <summary>
        /// image takes precedence over icon; the result is null when neither is present.
        /// </summary>
        private static string ReadImageAttribute(XElement element)
        {
            var image = element.Attribute("image");
            if (image != null) return image.Value;
            var icon = element.Attribute("icon");
            return icon?.Value;
        }
    }
}
