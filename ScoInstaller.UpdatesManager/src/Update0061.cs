/*
 * For IsSolvonor only, adds LoyaltyCardManualInputRegex with a fixed pattern under the first Flow,
 * creating Flow at the root if absent. The document is saved only when a root exists.
 */
using System.Xml.Linq;
using System.Xml.XPath;
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(61)]
    public class Update0061 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
			if (!context.ChainNameHelper.IsSolvonor) return;
			var regexToSet = context.ChainNameHelper.IsSolvonor ? "^(26[24][0-9]{10}$)|(^27[367][0-9]{15})$" : string.Empty;
			var configDoc = Singleton<Configuration>.Instance.GetXDocument();
			var configRoot = configDoc.Root;
			if (configRoot != null)
			{
				var flowNode = configRoot?.XPathSelectElement("//Flow");
				if (flowNode == null)
				{
					configRoot.Add(new XElement("Flow"));
					flowNode = configRoot?.XPathSelectElement("//Flow");
				}
				var flowLoyaltyCardRegexNode = flowNode?.XPathSelectElement("LoyaltyCardManualInputRegex");

				// An existing LoyaltyCardManualInputRegex keeps its value, even an empty one; only
				// a missing element receives regexToSet.
				if (flowLoyaltyCardRegexNode == null)
					flowNode?.Add(new XElement("LoyaltyCardManualInputRegex", regexToSet));
				
				Singleton<Configuration>.Instance.Save(configDoc);
			}
		}
    }
}
