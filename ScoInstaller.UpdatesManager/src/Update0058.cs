/*
 * Sets LoyaltyCardRegex under the root's direct Flow child to "[0-9]+" for every chain, adding
 * Flow and the element when missing. The document is saved only when a root exists.
 */
using System.Xml.Linq;
using System.Xml.XPath;
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(58)]
    public class Update0058 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
			var configDoc = Singleton<Configuration>.Instance.GetXDocument();
			var configRoot = configDoc.Root;
			if (configRoot != null)
			{
				var flowNode = configRoot?.XPathSelectElement("Flow");
				if (flowNode == null)
				{
					configRoot.Add(new XElement("Flow"));
					flowNode = configRoot?.XPathSelectElement("Flow");
				}

				if (flowNode != null)
				{
					var flowNodeLoyaltyCardRegex = flowNode.XPathSelectElement("LoyaltyCardRegex");
					// An existing pattern is overwritten, not kept; Update0060 sets this element
					// back to empty under IsSolvonor.
					if (flowNodeLoyaltyCardRegex != null)
						flowNodeLoyaltyCardRegex.SetValue("[0-9]+");
					else
						flowNode.Add(new XElement("LoyaltyCardRegex", "[0-9]+"));
				}
				Singleton<Configuration>.Instance.Save(configDoc);
			}
		}
    }
}
