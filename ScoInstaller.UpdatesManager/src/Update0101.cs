/*
 * For the chain selected by context.ChainNameHelper.IsSolvonor, sets
 * SolvonorConfiguration/ShowWorkstationMonitoredWarning to "true" under the root. Either element
 * is created when missing, and any existing value is overwritten. Other chains, and a document
 * without a root, return without saving.
 */
using System.Xml.XPath;
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;
using System.Xml.Linq;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(101)]
    public class Update0101 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
            if (!context.ChainNameHelper.IsSolvonor)
            {
                return;
            }

            var config = Configuration.Instance.GetXDocument();
            var rootConfigNode = config.Root;

            if (rootConfigNode == null)
            {
                return;
            }

            // Only a direct child of the root matches. When it is missing, a new one is appended
            // and queried again so the steps below work on it.
            var solvonorConfig = rootConfigNode.XPathSelectElement("SolvonorConfiguration");
            if (solvonorConfig == null)
            {
                rootConfigNode.Add(new XElement("SolvonorConfiguration"));
                solvonorConfig = rootConfigNode.XPathSelectElement("SolvonorConfiguration");
            }

            var showWorkstationMonitoredWarningNode = solvonorConfig?.XPathSelectElement("ShowWorkstationMonitoredWarning");
            if (showWorkstationMonitoredWarningNode == null)
            {
                solvonorConfig?.Add(new XElement("ShowWorkstationMonitoredWarning"));
                showWorkstationMonitoredWarningNode = solvonorConfig?.XPathSelectElement("ShowWorkstationMonitoredWarning");
            }
            // Written as a string, so the file holds the text "true" whether the element was just
            // created or already had a value.
            showWorkstationMonitoredWarningNode?.SetValue("true");

            Configuration.Instance.Save(config);
        }
    }
}
