/*
 * Shows an object's public properties as a tree; a node's own properties are read when it is expanded.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace SelfCheckout.DeveloperConsole.Views.Controls
{
    /// <summary>
    /// Shows an object as a tree in which each node's children are built only when the node is
    /// first expanded.
    /// </summary>
    public class ObjectExplorer : UserControl
    {
        private readonly TreeView tree = new TreeView();

        public ObjectExplorer()
        {
            Content = tree;
        }

        /// <summary>
        /// Replaces any earlier tree with one root node named after the graph's type; graph must
        /// not be null, since GetType is called on it.
        /// </summary>
        public void DisplayObjectGraph(object graph)
        {
            tree.Items.Clear();
            tree.Items.Add(CreateNode(graph.GetType().Name, graph));
        }

        private static TreeViewItem CreateNode(string name, object value)
        {
            var node = new TreeViewItem { Header = $"{name}: {value}", Tag = value };
            // Null, strings and primitive values are leaves. Every other value, including
            // decimals, enums and DateTime, which are not primitive, gets a placeholder child so
            // that an expander is shown.
            if (value != null && !(value is string) && !value.GetType().IsPrimitive)
            {
                node.Items.Add(string.Empty);
                node.Expanded += Expand;
            }
            return node;
        }

        private static void Expand(object sender, RoutedEventArgs e)
        {
            var node = (TreeViewItem)sender;
            // Expanded bubbles up from nested items, so a parent ignores events raised by its
            // children.
            if (e.OriginalSource != node)
                return;

            // Unsubscribing and removing the placeholder make the properties load only once per
            // node.
            node.Expanded -= Expand;
            node.Items.Clear();
            // Indexers are skipped because GetValue without index arguments cannot read them.
            foreach (var property in node.Tag.GetType().GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
            {
                object value;
                try
                {
                    value = property.GetValue(node.Tag);
                }
                catch (Exception ex)
                {
                    // A getter that throws shows its innermost exception message as a leaf instead
                    // of stopping the listing.
                    value = ex.GetBaseException().Message;
                }
                node.Items.Add(CreateNode(property.Name, value));
            }
        }
    }
}
