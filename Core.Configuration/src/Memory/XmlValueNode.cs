/*
 * A node over an element or attribute of an XmlDocument.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Core.Configuration.Memory
{
    internal sealed class XmlValueNode : ValueNode
    {
        /// <summary>
        /// The same wrapper serves elements and, through Attribute, XmlAttribute nodes.
        /// </summary>
        private readonly XmlNode node;

        public XmlValueNode(XmlNode node)
        {
            this.node = node;
        }

        public override string Name => node.Name;

        /// <summary>
        /// InnerText joins all descendant text, so nested elements give their texts run together;
        /// for an attribute it is the attribute's value.
        /// </summary>
        public override string GetString() => node.InnerText;

        /// <summary>
        /// Only element children are listed, so text, comment and whitespace nodes are skipped, and
        /// each enumeration creates new wrappers.
        /// </summary>
        public override IEnumerable<ValueNode> Children =>
            node.ChildNodes.OfType<XmlElement>().Select(e => new XmlValueNode(e));

        public override IEnumerable<string> AttributesNames =>
            node.Attributes?.Cast<XmlAttribute>().Select(a => a.Name) ?? Enumerable.Empty<string>();

        public override ValueNode Attribute(string name)
        {
            // The collection's indexer gives null for an absent name, and that null becomes the
            // same KeyNotFoundException that MemoryNode throws.
            XmlAttribute attribute = node.Attributes?[name];
            if (attribute == null)
            {
                throw new KeyNotFoundException(string.Format("Attribute '{0}' not found on '{1}'.", name, node.Name));
            }

            return new XmlValueNode(attribute);
        }
    }
}
