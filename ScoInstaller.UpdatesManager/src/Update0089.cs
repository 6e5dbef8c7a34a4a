/*
 * For the Ixlavan chain, ensures AuditoryInformation has a PaymentRejected item for each of pl-PL,
 * en-US and de-DE, creating the section, items or Path elements as needed. Every Path is then set
 * to the Ixlavan_PaymentRejected.wav path. Unlike the remove-and-append updates, existing items
 * are edited in place, so their position and other children survive.
 */
namespace ScoInstaller.UpdatesManager.Updates
{
	using System.Xml.Linq;
	using System.Xml.XPath;
	using Helpers;
	using Entities;

	[UpdateNumber(89)]
	public class Update0089 : IUpdate
	{
		/// <summary>
		/// Update Scenario: Add PaymentRejected audios changing path
		/// </summary>
		public void Execute(UpdateContext context)
		{
			if (!context.ChainNameHelper.IsIxlavan)
				return;

			var configurationXDoc = Singleton<Configuration>.Instance.GetXDocument();

			var rootElement = configurationXDoc.Root;
			if (rootElement != null)
			{
				var auditoryInformation = rootElement.XPathSelectElement("//AuditoryInformation");
				if (auditoryInformation == null)
				{
					auditoryInformation = new XElement("AuditoryInformation");
					rootElement.Add(auditoryInformation);
				}

				AddOrReplacePaymentRejectedNode(auditoryInformation, "pl-PL");
				AddOrReplacePaymentRejectedNode(auditoryInformation, "en-US");
				AddOrReplacePaymentRejectedNode(auditoryInformation, "de-DE");
			}

			Singleton<Configuration>.Instance.Save(configurationXDoc);
		}

		/// <summary>
		/// Looks up the first direct Item matching both type and language; the language is spliced
		/// into a quoted XPath literal, so it must not contain a single quote.
		/// </summary>
		private void AddOrReplacePaymentRejectedNode(XElement auditoryInformationNode, string language)
		{
			var paymentRejectedNode = auditoryInformationNode.XPathSelectElement($"./Item[InformationType='PaymentRejected'][Language='{language}']");
			if (paymentRejectedNode == null)
			{
				// A new item gets Language and InformationType only; its Path is added by the next
				// step.
				paymentRejectedNode = new XElement("Item", new XElement("Language", language), new XElement("InformationType", "PaymentRejected"));
				auditoryInformationNode.Add(paymentRejectedNode);
			}

			// Only the first Path child of the item is updated.
			var paymentRejectedPathNode = paymentRejectedNode.XPathSelectElement("./Path");
			if (paymentRejectedPathNode == null)
			{
				paymentRejectedPathNode = new XElement("Path");
				paymentRejectedNode.Add(paymentRejectedPathNode);
			}

			// Assigning Value replaces any existing text or child content of Path.
			paymentRejectedPathNode.Value = @"Assets\VoiceMessages\pl-PL\Ixlavan_PaymentRejected.wav";
		}
	}
}
