/*
 * Adds a root-level RemindLoyaltyCard flag, and skips entirely when ChainNameHelper reports
 * IsAltaRel or IsSolvonor. Under IsTormelia the flag copies Flow/AskForLoyaltyCardBeforePayment;
 * otherwise it is true.
 */
using System.Xml.Linq;
using System.Xml.XPath;
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(44)]
    public class Update0044 : IUpdate
	{
		public void Execute(UpdateContext context)
		{
			if (context.ChainNameHelper.IsAltaRel || context.ChainNameHelper.IsSolvonor) return;
			var root = Singleton<Configuration>.Instance.GetXDocument().Root;
			if (root == null) return;
			if (!context.ChainNameHelper.IsTormelia)
			{
				root.Add(new XElement("RemindLoyaltyCard", true));
				return;
			}
			var flag = false;
			bool value;
			// Flow is looked up only as a direct child of the root. A missing element gives null,
			// which TryParse rejects, leaving flag false.
			var valueFromCfg = root.XPathSelectElement("Flow")?.XPathSelectElement("AskForLoyaltyCardBeforePayment")?.Value;
			if (bool.TryParse(valueFromCfg, out value))
			{
				flag = value;
			}
			root.Add(new XElement("RemindLoyaltyCard", flag));
		}
    }
}
