/*
 * For IsSolvonor only, appends a MessagesWithSoundAlert list to the first PaymentIdlenessDetector,
 * creating that element at the root when none exists, then saves.
 */
using System.Xml.Linq;
using System.Xml.XPath;
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;

namespace ScoInstaller.UpdatesManager.Updates
{
	[UpdateNumber(59)]
    public class Update0059 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
			if (!context.ChainNameHelper.IsSolvonor) return;
			var configDoc = Singleton<Configuration>.Instance.GetXDocument();
			var configRoot = configDoc.Root;
			if (configRoot != null)
			{
				var paymentIdlenessDetectorNode = configRoot?.XPathSelectElement("//PaymentIdlenessDetector");
				if (paymentIdlenessDetectorNode == null)
					configRoot.Add(new XElement("PaymentIdlenessDetector"));
				// The element is re-queried so that a just-created one is found. The append is
				// unconditional, so a second run adds a second MessagesWithSoundAlert. Entries are
				// separated by semicolons.
				paymentIdlenessDetectorNode = configRoot?.XPathSelectElement("//PaymentIdlenessDetector");
				paymentIdlenessDetectorNode?.Add(new XElement("MessagesWithSoundAlert", "enterNumberOnPinPad;loadCardPinpad;followPinpadInstructions"));
			}
			Singleton<Configuration>.Instance.Save(configDoc);
		}
    }
}
