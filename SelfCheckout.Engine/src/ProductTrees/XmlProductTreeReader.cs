/*
 * Turns a product menu XML document into a ProductTreeItem tree through a builder. Read parses the
 * stream or string, and BuildProductTree creates a root builder with a random id and the given
 * name. ReadChildren walks the elements in document order and passes each known element name to a
 * reader that adds one child to the current builder. Group readers recurse with the child builder
 * they get back. Unknown elements are skipped without error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using SelfCheckout.Engine.ProductTrees.Entities;
using SelfCheckout.Engine.ProductTrees.Interfaces;

namespace SelfCheckout.Engine.ProductTrees
{
    public static class XmlProductTreeReader
    {
        public static ProductTreeItem Read(Stream xmlStream, string name)
        {
            if (xmlStream == null)
            {
                throw new ArgumentNullException("xmlStream");
            }

            // Parse errors from XDocument propagate to the caller. XmlProductTreeLoader catches
            // them and keeps its previous tree.
            var xDoc = XDocument.Load(xmlStream);
            return BuildProductTree(xDoc.Root, name);
        }

        public static ProductTreeItem Read(string xmlString, string name)
        {
            if (string.IsNullOrEmpty(xmlString))
            {
                throw new ArgumentNullException("xmlString");
            }

            var xDoc = XDocument.Parse(xmlString);
            return BuildProductTree(xDoc.Root, name);
        }

        private static ProductTreeItem BuildProductTree(XElement root, string name)
        {
            if (root == null)
            {
                throw new ArgumentNullException("root");
            }

            // The root gets a fresh GUID on every read, so its id differs each time a file is
            // reloaded.
            var builder = new ProductTreeBuilder(Guid.NewGuid().ToString(), name, null);
            ReadChildren(root, builder);

            return builder.Build();
        }

        /// <summary>
        /// Elements are matched by local name only, so a namespace prefix has no effect. Child
        /// order in the XML is the order of buttons added to the builder.
        /// </summary>
        private static void ReadChildren(XElement root, IProductTreeNodeBuilder builder)
        {
            IEnumerable<XElement> nodes = root.Elements();

            foreach (var element in nodes)
            {
                if (element.Name.LocalName == "Product")
                {
                    ReadProductNode(element, builder);
                }
                else if (element.Name.LocalName == "ProductGroup")
                {
                    ReadGroupNode(element, builder);
                }
                else if (element.Name.LocalName == "VirtualProductGroup")
                {
                    ReadVirtualGroupNode(element, builder);
                }
                else if (element.Name.LocalName == "Return")
                {
                    ReadReturnNode(element, builder);
                }
                else if (element.Name.LocalName == "ProductGroupLink")
                {
                    ReadLinkNode(element, builder);
                }
                else if (element.Name.LocalName == "Empty")
                {
                    ReadEmptyNode(element, builder);
                }
            }
        }

        private static void ReadReturnNode(XElement element, IProductTreeNodeBuilder builder)
        {
            builder.AddReturnLink("button.return", ReadImageAttribute(element));
        }

        private static void ReadGroupNode(XElement element, IProductTreeNodeBuilder builder)
        {
            // display group name button by default
            string name = string.Empty;
            var showNameAttribute = element.Attribute("showName");
            bool showName;
            // showName defaults to shown when the attribute is absent. A present but unparseable
            // value such as "yes" hides the name, just like "false".
            if (showNameAttribute == null || (bool.TryParse(showNameAttribute.Value, out showName) && showName))
            {
                name = element.Attribute("name")?.Value;
            }

            // A group without an id gets a random GUID, so ProductGroupLink elements cannot target
            // it by groupId.
            var id = element.Attribute("id")?.Value;

            //Default value for noAutoUpNode is false, to not break the cash register and downstream apps.
            bool.TryParse(element.Attribute("noAutoUpNode")?.Value, out var noAutoUpNodeParseResult);
            var noAutoUpNode = noAutoUpNodeParseResult || false;
            var icon = ReadImageAttribute(element);

            // The builder receives the inverse of noAutoUpNode. A missing attribute therefore
            // passes true, and noAutoUpNode="true" passes false.
            IProductTreeNodeBuilder groupBuilder = builder.AddProductGroup(string.IsNullOrEmpty(id) ? Guid.NewGuid().ToString() : id, name ?? string.Empty, icon, !noAutoUpNode);

            ReadChildren(element, groupBuilder);
        }

         /// <summary>
         /// Same attribute rules as ReadGroupNode, but the node is added through
         /// AddVirtualProductGroup.
         /// </summary>
         private static void ReadVirtualGroupNode(XElement element, IProductTreeNodeBuilder builder)
        {
            // display group name button by default
            string name = string.Empty;
            var showNameAttribute = element.Attribute("showName");
            bool showName;
            if (showNameAttribute == null || (bool.TryParse(showNameAttribute.Value, out showName) && showName))
            {
                name = element.Attribute("name")?.Value;
            }

            var id = element.Attribute("id")?.Value;
            bool.TryParse(element.Attribute("noAutoUpNode")?.Value, out var noAutoUpNodeParseResult);
            var noAutoUpNode = noAutoUpNodeParseResult || false;
            var icon = ReadImageAttribute(element);

            IProductTreeNodeBuilder groupBuilder = builder.AddVirtualProductGroup(string.IsNullOrEmpty(id) ? Guid.NewGuid().ToString() : id, name ?? string.Empty, icon, !noAutoUpNode);

            ReadChildren(element, groupBuilder);
        }

        private static void ReadProductNode(XElement element, IProductTreeNodeBuilder builder)
        {
            // display product name button by default
            string name = string.Empty;
            var showNameAttribute = element.Attribute("showName");
            bool showName;
            if (showNameAttribute == null || (bool.TryParse(showNameAttribute.Value, out showName) && showName))
            {
                name = element.Attribute("name")?.Value;
            }

            // display price by default
            string price = string.Empty;
            var showPriceAttribute = element.Attribute("showPrice");
            bool showPrice;
            // Like showName, the price is shown unless showPrice parses to false or fails to
            // parse. A shown price stays the raw attribute text, or null if there is no price
            // attribute.
            if (showPriceAttribute == null || (bool.TryParse(showPriceAttribute.Value, out showPrice) && showPrice))
            {
                price = element.Attribute("price")?.Value;
            }

            // Default quantity required setting
            bool quantityRequired = false;
            var quantityRequiredAttribute = element.Attribute("quantityRequired");
            bool quantityRequiredParseResult;
            // quantityRequired is true only when the attribute is present and parses to true.
            if ((quantityRequiredAttribute != null) && bool.TryParse(quantityRequiredAttribute.Value, out quantityRequiredParseResult))
            {
                quantityRequired = quantityRequiredParseResult;
            }

            // A Product without plu or name throws. That aborts the whole document, so no partial
            // tree is returned.
            if ((element.Attribute("plu") == null) || (element.Attribute("name")) == null)
            {
                throw new ArgumentNullException(element.GetType().Name);
            }

            var pluAttribute = element.Attribute("plu");
            // An empty plu value produces an empty cell in place of a product button.
            if (pluAttribute == null || string.IsNullOrEmpty(pluAttribute.Value))
            {
                builder.AddEmpty();
            }
            else
            {
                builder.AddProduct(pluAttribute.Value, name ?? string.Empty, ReadImageAttribute(element), price, quantityRequired);
            }
        }

        private static void ReadLinkNode(XElement element, IProductTreeNodeBuilder builder)
        {
            // display group name button by default
            string name = string.Empty;
            var showNameAttribute = element.Attribute("showName");
            bool showName;
            if (showNameAttribute == null || (bool.TryParse(showNameAttribute.Value, out showName) && showName))
            {
                name = element.Attribute("name")?.Value;
            }

            // Links read only the "icon" attribute. The "image" fallback used by other nodes does
            // not apply here.
            var icon = element.Attribute("icon");
            var groupIdAttribute = element.Attribute("groupId");
            // The link target is passed to the builder by id. A missing or empty groupId yields an
            // empty cell.
            if ((groupIdAttribute != null) && !string.IsNullOrEmpty(groupIdAttribute.Value))
            {
                builder.AddProductGroupLink(name ?? string.Empty, groupIdAttribute.Value, icon?.Value);
            }
            else
            {
                builder.AddEmpty();
            }
        }

        private static void ReadEmptyNode(XElement element, IProductTreeNodeBuilder builder)
        {
            builder.AddEmpty();
        }

        /// <summary>
        /// A present "image" attribute wins over "icon", even when its value is empty. The result
        /// is null when neither attribute exists.
        /// </summary>
        private static string ReadImageAttribute(XElement element)
        {
            var image = element.Attribute("image");
            if (image != null)
            {
                return image.Value;
            }

            return element.Attribute("icon")?.Value;
        }
    }
}
