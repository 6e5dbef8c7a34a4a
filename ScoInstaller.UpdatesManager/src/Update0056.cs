/*
 * Seeds loyalty-scan settings: a root WelcomeMessage whose ScanLoyalty equals IsSolvonor, and a
 * ShowConfirmationBeforeScanLoyalty under the first Flow, which is created if needed.
 */
using System.Xml.Linq;
using System.Xml.XPath;
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(56)]
    public class Update0056 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
			var isSolvonor = context.ChainNameHelper.IsSolvonor;
			var configDoc = Singleton<Configuration>.Instance.GetXDocument();
			var configRoot = configDoc.Root;
			if (configRoot != null)
			{
				var welcomeMessageWithLoyaltyScanEnabled = configRoot?.XPathSelectElement("//WelcomeMessage");
				// Only the absence of WelcomeMessage triggers the add; an existing WelcomeMessage
				// without ScanLoyalty is left as is.
				if (welcomeMessageWithLoyaltyScanEnabled == null)
					configRoot.Add(new XElement("WelcomeMessage", new XElement("ScanLoyalty", isSolvonor)));

				var flowNode = configRoot?.XPathSelectElement("//Flow");
                if (flowNode == null)
                {
                    configRoot.Add(new XElement("Flow"));
                    flowNode = configRoot?.XPathSelectElement("//Flow");
                }
                
				var flowNodeConfirmationBeforeScanLoyalty = flowNode?.XPathSelectElement("ShowConfirmationBeforeScanLoyalty");
				// A missing flag gets the inverse of IsSolvonor, but an existing one is forced to
				// false for every chain. With IsSolvonor false, a missing flag is added as true,
				// yet an existing true is overwritten with false.
				if (flowNodeConfirmationBeforeScanLoyalty == null)
					flowNode?.Add(new XElement("ShowConfirmationBeforeScanLoyalty", !isSolvonor));
				else
					flowNodeConfirmationBeforeScanLoyalty.SetValue(false);
			}
			Singleton<Configuration>.Instance.Save(configDoc);
		}
    }
}
