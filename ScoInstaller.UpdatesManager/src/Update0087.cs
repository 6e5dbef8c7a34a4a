/*
 * For the Ixlavan chain, replaces any PaymentRejected items in AuditoryInformation with one entry
 * for each of pl-PL, en-US and de-DE, keeping items of other types. A missing section is created
 * holding only these entries. It uses the same remove-then-append pattern as the ItemRemoval
 * update.
 */
namespace ScoInstaller.UpdatesManager.Updates
{
	using System.Collections.Generic;
	using System.Linq;
	using System.Xml.Linq;
	using System.Xml.XPath;
	using Helpers;
	using Entities;

	[UpdateNumber(87)]
	public class Update0087 : IUpdate
	{
		/// <summary>
		/// Update Scenario: Added PaymentRejected auditory information
		/// </summary>
		public void Execute(UpdateContext context)
		{
			if (!context.ChainNameHelper.IsIxlavan)
				return;

			var configurationXDoc = Singleton<Configuration>.Instance.GetXDocument();

			var rootNode = configurationXDoc.Root;

			if (rootNode != null)
			{
				var auditoryInformationNode = rootNode.XPathSelectElement("//AuditoryInformation");
				if (auditoryInformationNode == null)
				{
					rootNode.Add(new XElement("AuditoryInformation", CreatePaymentRejectedAuditoryInformation()));
				}
				else
				{
					// ToList collects the matches before removal so nodes are not removed during
					// the XPath enumeration; only direct Item children are matched.
					auditoryInformationNode.XPathSelectElements("Item[InformationType='PaymentRejected']").ToList().ForEach(n => n.Remove());
					auditoryInformationNode.Add(CreatePaymentRejectedAuditoryInformation());
				}
			}
			Singleton<Configuration>.Instance.Save(configurationXDoc);
		}

		/// <summary>
		/// Each entry uses its language's AttendantIsComingBell.wav recording as its Path.
		/// </summary>
		private IEnumerable<XElement> CreatePaymentRejectedAuditoryInformation()
		{
			var items = new List<XElement>();

			items.Add(
				new XElement("Item",
					new XElement("Language", "pl-PL"),
					new XElement("InformationType", "PaymentRejected"),
					new XElement("Path", @"Assets\VoiceMessages\pl-PL\AttendantIsComingBell.wav")));

			items.Add(
				new XElement("Item",
					new XElement("Language", "en-US"),
					new XElement("InformationType", "PaymentRejected"),
					new XElement("Path", @"Assets\VoiceMessages\en-US\AttendantIsComingBell.wav")));

			items.Add(
				new XElement("Item",
					new XElement("Language", "de-DE"),
					new XElement("InformationType", "PaymentRejected"),
					new XElement("Path", @"Assets\VoiceMessages\de-DE\AttendantIsComingBell.wav")));

			return items;
		}
	}
}
