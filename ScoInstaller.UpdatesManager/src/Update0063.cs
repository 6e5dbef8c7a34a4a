/*
 * For IsSolvonor only, turns off AskForLoyaltyCardBeforePayment and
 * ShowConfirmationBeforeScanLoyalty under the first Flow, creating Flow at the root if needed,
 * then saves.
 */
using System.Xml.Linq;
using System.Xml.XPath;
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(63)]
    public class Update0063 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
			if (!context.ChainNameHelper.IsSolvonor) return;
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

				var askForLoyaltyCardNode = flowNode?.XPathSelectElement("AskForLoyaltyCardBeforePayment");

				// Each flag is overwritten with false if present or added as false if missing, so
				// both end false whatever they held before. Update0044 returns early under
				// IsSolvonor, so it never reads the AskForLoyaltyCardBeforePayment value set here.
				if (askForLoyaltyCardNode != null)
					askForLoyaltyCardNode.SetValue(false);
                else
					flowNode?.Add(new XElement("AskForLoyaltyCardBeforePayment", false));

				var flowNodeConfirmationBeforeScanLoyalty = flowNode?.XPathSelectElement("ShowConfirmationBeforeScanLoyalty");
				if (flowNodeConfirmationBeforeScanLoyalty != null)
					flowNodeConfirmationBeforeScanLoyalty.SetValue(false);
				else
					flowNode?.Add(new XElement("ShowConfirmationBeforeScanLoyalty", false));

			}
			Singleton<Configuration>.Instance.Save(configDoc);
		}
    }
}
