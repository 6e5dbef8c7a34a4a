/*
 * Adds an AssistedMode block holding an OperatingScope and a comment that lists the allowed
 * scopes. This happens only when no AssistedMode exists anywhere, and the document is then saved.
 */
using System.Xml.Linq;
using System.Xml.XPath;
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(54)]
    public class Update0054 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
			var configDoc = Singleton<Configuration>.Instance.GetXDocument();
			var configRoot = configDoc.Root;
			if (configRoot != null)
			{
				var isSolvonor = context.ChainNameHelper.IsSolvonor;
				var hasSecurityScale = configRoot.XPathSelectElement("//Plugin[@assembly=\"SelfCheckout.SecurityScale\"]") != null;

				// IsSolvonor gives CashierShift, even when a scale plugin is present. Otherwise, a
				// Plugin whose assembly attribute is SelfCheckout.SecurityScale gives Transaction,
				// and anything else stays None.
				var assistedModeOperatingScope = "None";
				if (isSolvonor)
                    assistedModeOperatingScope = "CashierShift";
				else if (hasSecurityScale)
					assistedModeOperatingScope = "Transaction";

				var assistedModeInConfig = configRoot?.XPathSelectElement("//AssistedMode");
				if (assistedModeInConfig == null)
					configRoot.Add(new XElement("AssistedMode", new XComment(" Scope: None, Transaction, CashierShift "), new XElement("OperatingScope", assistedModeOperatingScope)));
			}
			Singleton<Configuration>.Instance.Save(configDoc);
		}
    }
}
