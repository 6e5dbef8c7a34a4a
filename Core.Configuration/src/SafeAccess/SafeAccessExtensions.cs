/*
 * Reads an optional setting: the default stands when the selected node is missing or its text does
 * not parse.
 */
using System;

namespace Core.Configuration.SafeAccess
{
    public static class SafeAccessExtensions
    {
        public static bool GetBoolOrDefault(this Node node, Func<Node, Node> selector, bool defaultValue)
        {
            try
            {
                return ((ValueNode)selector(node)).GetBool();
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        public static int GetIntOrDefault(this Node node, Func<Node, Node> selector, int defaultValue)
        {
            try
            {
                return ((ValueNode)selector(node)).GetInt();
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }
    }
}
