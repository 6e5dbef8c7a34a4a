/*
 * A configuration node built in code: a name, attributes and child nodes. Its text is the text of
 * its children, as for an XML element.
 */
using System.Collections.Generic;
using System.Linq;

namespace Core.Configuration.Memory
{
    public class MemoryNode : ValueNode
    {
        private readonly List<MemoryNode> children = new List<MemoryNode>();
        /// <summary>
        /// Each attribute is held as a value-only MemoryNode made by the private constructor, so
        /// Attribute can return it as a ValueNode.
        /// </summary>
        private readonly List<MemoryNode> attributes = new List<MemoryNode>();
        /// <summary>
        /// value is set only for attribute nodes; element nodes leave it null, and GetString then
        /// falls back to the children.
        /// </summary>
        private readonly string value;

        public MemoryNode(string name)
        {
            Name = name;
        }

        private MemoryNode(string name, string value)
        {
            Name = name;
            this.value = value;
        }

        public override string Name { get; }

        /// <summary>
        /// Children with texts "ab" and "c" give "abc", and a node with no children gives an empty
        /// string; attribute values never take part.
        /// </summary>
        public override string GetString() => value ?? string.Concat(children.Select(c => c.GetString()));

        public override IEnumerable<ValueNode> Children => children;

        public override IEnumerable<string> AttributesNames => attributes.Select(a => a.Name);

        public override ValueNode Attribute(string name)
        {
            // The first attribute of that name wins, because AppendAttribute does not check for
            // duplicates.
            return attributes.FirstOrDefault(a => a.Name == name)
                   ?? throw new KeyNotFoundException(string.Format("Attribute '{0}' not found on '{1}'.", name, Name));
        }

        public void AppendAttribute(string name, string attributeValue)
        {
            attributes.Add(new MemoryNode(name, attributeValue));
        }

        public void AddChildNode(MemoryNode child)
        {
            // Children keep insertion order, which is the order the base class's indexer and Nodes
            // search.
            children.Add(child);
        }
    }
}
