/*
 * For the chain selected by context.ChainNameHelper.IsIxlavan, sets
 * Flow/ShowConfirmationBeforeScanLoyalty to false. It appends a Flow element to the root when none
 * exists, then creates the setting or overwrites its current value. For any other chain it returns
 * before the configuration is loaded or saved.
 */
using System.Xml.XPath;
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;
using System.Xml.Linq;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(92)]
    public class Update0092 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
            if (!context.ChainNameHelper.IsIxlavan)
            {
                return;
            }

            var config = Configuration.Instance.GetXDocument();
            var rootConfigNode = config.Root;

            if (rootConfigNode != null)
            {
                var flowConfig = rootConfigNode.XPathSelectElement("//Flow");
                if (flowConfig == null)
                {
                    rootConfigNode.Add(new XElement("Flow"));
                    // No Flow existed before the append, so this //Flow query can only find the
                    // element just added.
                    flowConfig = rootConfigNode.XPathSelectElement("//Flow");
                }
                var scanLoyaltyNode = flowConfig?.XPathSelectElement("ShowConfirmationBeforeScanLoyalty");
                if (scanLoyaltyNode == null)
                {
                    flowConfig?.Add(new XElement("ShowConfirmationBeforeScanLoyalty", false));
                }
                else
                {
                    scanLoyaltyNode.SetValue(false);
                }
            }

            Configuration.Instance.Save(config);
        }
    }
}
