/*
 * Collapses repeated RepeatInterval children in every AuditoryInformation/Item so that each Item
 * keeps only its first one, then saves the document.
 */
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(46)]
    public class Update0046 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
			var configDoc = Singleton<Configuration>.Instance.GetXDocument();
			var singleAuditoryInformations = configDoc.Root?.XPathSelectElements("//AuditoryInformation/Item");
			if (singleAuditoryInformations != null)
			{
				foreach (var singleAuditoryInformation in singleAuditoryInformations)
				{
					var repeatIntervals = singleAuditoryInformation.XPathSelectElements("RepeatInterval");
					if (repeatIntervals != null && repeatIntervals.ToList().Count() > 1)
					{
						// This element is captured before removal. Remove detaches all matches,
						// including this first one, which then has no parent and is re-added as
						// the Item's last child. Example: values 5000 and 9000 leave a single 5000
						// at the end.
						var repeatIntervalValue = singleAuditoryInformation.XPathSelectElement("RepeatInterval");
						repeatIntervals.Remove();
						singleAuditoryInformation.Add(repeatIntervalValue);
					}
				}
			}
			Singleton<Configuration>.Instance.Save(configDoc);
		}
    }
}
