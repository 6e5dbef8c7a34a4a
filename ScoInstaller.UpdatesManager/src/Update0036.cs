/*
 * For the Ixlavan chain, makes the first ShowScanItemInvitation element anywhere in the
 * configuration hold BeforeFirstItem, replacing its old value. When no such element exists, one is
 * appended under the root. The document is then saved.
 */
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;
using System.Xml.Linq;
using System.Xml.XPath;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(36)]
    public class Update0036 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
            if (!context.ChainNameHelper.IsIxlavan)
                return;

            var config = Configuration.Instance.GetXDocument();
            var root = config.Root;

            if (root != null)
            {
                // Because the search uses '//', an existing element nested deeper is updated in
                // place rather than a second one being added at the root.
                var element = root.XPathSelectElement("//ShowScanItemInvitation");
                if (element != null)
                {
                    element.SetValue("BeforeFirstItem");
                }
                else
                {
                    element = XElement.Parse("<ShowScanItemInvitation>BeforeFirstItem</ShowScanItemInvitation>");
                    root.Add(element);
                }
                Configuration.Instance.Save(config);
            }
        }
    }
}
