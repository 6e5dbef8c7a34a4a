/*
 * A named node with a text value: an element (its text) or an attribute (its value).
 */
using System.Globalization;

namespace Core.Configuration
{
    public abstract class ValueNode : Node
    {
        public abstract string Name { get; }

        public abstract string GetString();

        public bool GetBool() => bool.Parse(GetString().Trim());

        public int GetInt() => int.Parse(GetString().Trim(), CultureInfo.InvariantCulture);
    }
}
