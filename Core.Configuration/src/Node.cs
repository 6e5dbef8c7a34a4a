/*
 * A node of a configuration tree (Config.xml, Devices.xml, *.profile): its child elements, found by
 * name, and its attributes. Asking for a child or attribute that is not there throws, so callers
 * test HasNode/HasAttribute first or go through SafeAccess.
 */
using System.Collections.Generic;
using System.Linq;

namespace Core.Configuration
{
    public abstract class Node
    {
        /// <summary>
        /// Child elements in document order.
        /// </summary>
        public abstract IEnumerable<ValueNode> Children { get; }

        public abstract IEnumerable<string> AttributesNames { get; }

        /// <summary>
        /// The attribute as a node whose GetString is the attribute's value.
        /// </summary>
        public abstract ValueNode Attribute(string name);

        /// <summary>
        /// The first child element of that name.
        /// </summary>
        public ValueNode this[string name]
        {
            get
            {
                return Nodes(name).FirstOrDefault()
                       ?? throw new KeyNotFoundException(string.Format("Configuration node '{0}' not found.", name));
            }
        }

        public bool HasChildren => Children.Any();

        public bool HasNode(string name) => Nodes(name).Any();

        public IEnumerable<ValueNode> Nodes(string name) => Children.Where(n => n.Name == name);

        public int NodesCount(string name) => Nodes(name).Count();

        public bool HasAttribute(string name) => AttributesNames.Contains(name);
    }
}
