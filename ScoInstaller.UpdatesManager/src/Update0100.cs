/*
 * Groups product tree settings under a new ProductTree element that is a direct child of the root.
 * ProductTreePath and ProductTreeTabs are moved into it, and a disabled Suggestions block with a
 * local ServerUri is added. When ProductTree already exists, the method returns before saving, so
 * a second run leaves the file unchanged.
 */
using System.Xml.XPath;
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;
using System.Xml.Linq;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(100)]
    public class Update0100 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
            var config = Configuration.Instance.GetXDocument();
            var rootConfigNode = config.Root;

            if (rootConfigNode == null)
            {
                return;
            }

            var productTreeNode = rootConfigNode.XPathSelectElement("ProductTree");
            if (productTreeNode != null)
            {
                return;
            }
            
            productTreeNode = new XElement("ProductTree");

            // Only a direct child of the root counts. Without one, ProductTree is appended at the
            // end of the root and given a default path of .\ProductTree.
            var productTreePathNode = rootConfigNode.XPathSelectElement("ProductTreePath");
            if (productTreePathNode == null)
            {
                productTreePathNode = new XElement("ProductTreePath", ".\\ProductTree");
                rootConfigNode.Add(productTreeNode);
                productTreeNode.Add(productTreePathNode);
            }
            else
            {
                // ProductTree is inserted right after the old path element, taking its place in
                // the file. Adding a node that still has a parent stores a copy, so the original
                // must be removed afterwards; removing it first would lose its place as the
                // insertion point.
                productTreePathNode.AddAfterSelf(productTreeNode);
                productTreeNode.Add(productTreePathNode);
                productTreePathNode.Remove();
            }

            var productTreeTabsConfigNode = rootConfigNode.XPathSelectElement("ProductTreeTabs");
            if (productTreeTabsConfigNode != null)
            {
                // Moved the same way: copied into ProductTree, then the original is removed from
                // the root.
                productTreeNode.Add(productTreeTabsConfigNode);
                productTreeTabsConfigNode.Remove();
            }

            var productTreeSuggestionNode = new XElement("Suggestions",
                new XElement("Enabled", "false"),
                new XElement("ServerUri", "http://localhost:8008/sco-camera/product-recognition-service/v1")
                );

            // Suggestions is always added last, after the path and any tabs.
            productTreeNode.Add(productTreeSuggestionNode);

            Configuration.Instance.Save(config);
        }
    }
}
