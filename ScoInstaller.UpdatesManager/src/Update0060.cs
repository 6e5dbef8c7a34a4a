/*
 * For IsSolvonor only, clears the loyalty card pattern, adds a welcome-message timeout and changes
 * one voice prompt's repeat interval, then saves. Flow is created if missing.
 */
using System.Xml.Linq;
using System.Xml.XPath;
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(60)]
    public class Update0060 : IUpdate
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
				var flowNodeLoyaltyCardRegex = flowNode?.XPathSelectElement("LoyaltyCardRegex");

				// Only an existing LoyaltyCardRegex is emptied, undoing the "[0-9]+" from
				// Update0058; a missing one is not added.
				if (flowNodeLoyaltyCardRegex != null)
					flowNodeLoyaltyCardRegex.SetValue(string.Empty);

				if (context.ChainNameHelper.IsSolvonor)
				{
					var welcomeMessage = configRoot?.XPathSelectElement("//WelcomeMessage");
					// TimeoutMs is appended to the first WelcomeMessage without checking for an
					// existing one, and is skipped when there is no WelcomeMessage.
					if (welcomeMessage != null)
						welcomeMessage.Add(new XElement("TimeoutMs", "100000"));
					var auditoryInformation = configRoot?.XPathSelectElement("//AuditoryInformation");
					var singleAuditoryInformations = auditoryInformation?.XPathSelectElements("Item");

					if (singleAuditoryInformations != null)
					{
						foreach (var singleAuditoryInformation in singleAuditoryInformations)
						{
							var informationType = singleAuditoryInformation.XPathSelectElement("InformationType");
							// The type must equal FollowPinPadCommands exactly, case included.
							// Only the first RepeatInterval of each such Item becomes 20000, and
							// Items without one stay untouched.
							if (informationType != null && informationType.Value == "FollowPinPadCommands")
							{
								var repeatInterval = singleAuditoryInformation.XPathSelectElement("RepeatInterval");
								repeatInterval?.SetValue("20000");
							}
						}
					}
				}
			}
			Singleton<Configuration>.Instance.Save(configDoc);
		}
    }
}
