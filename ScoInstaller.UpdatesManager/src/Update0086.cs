/*
 * For the Solvonor chain, leaves the AuditoryInformation section with exactly one ItemRemoval
 * entry each for pl-PL, en-US, de-DE and uk-UA. Existing ItemRemoval items are removed and fresh
 * ones appended, while items of other information types stay. A missing section is created holding
 * only these entries.
 */
namespace ScoInstaller.UpdatesManager.Updates
{
	using System.Collections.Generic;
	using System.Linq;
	using System.Xml.Linq;
	using System.Xml.XPath;
	using Helpers;
	using Entities;

	[UpdateNumber(86)]
	public class Update0086 : IUpdate
	{
		/// <summary>
		/// Update Scenario: Replaced ItemRemoval auditory information
		/// </summary>
		public void Execute(UpdateContext context)
		{
			if (!context.ChainNameHelper.IsSolvonor)
				return;

			var configurationXDoc = Singleton<Configuration>.Instance.GetXDocument();

			var rootNode = configurationXDoc.Root;

			if (rootNode != null)
			{
				var auditoryInformationNode = rootNode.XPathSelectElement("//AuditoryInformation");
				if (auditoryInformationNode == null)
				{
					rootNode.Add(new XElement("AuditoryInformation", CreateItemRemovalAuditoryInformation()));
				}
				else
				{
					// ToList collects the matches first, so nodes are not removed while the lazy
					// XPath results are still being enumerated; only direct Item children with
					// InformationType ItemRemoval are matched.
					auditoryInformationNode.XPathSelectElements("Item[InformationType='ItemRemoval']").ToList().ForEach(n => n.Remove());
					// Adding the sequence appends each element as a child, after the remaining
					// items.
					auditoryInformationNode.Add(CreateItemRemovalAuditoryInformation());
				}
			}
			Singleton<Configuration>.Instance.Save(configurationXDoc);
		}

		/// <summary>
		/// Returns new elements on each call, with paths of the form
		/// Assets\VoiceMessages\&lt;language&gt;\ItemRemoval.wav.
		/// </summary>
		private IEnumerable<XElement> CreateItemRemovalAuditoryInformation()
		{
			var items = new List<XElement>();

			items.Add(
				new XElement("Item",
					new XElement("Language", "pl-PL"),
					new XElement("InformationType", "ItemRemoval"),
					new XElement("Path", @"Assets\VoiceMessages\pl-PL\ItemRemoval.wav")));

			items.Add(
				new XElement("Item",
					new XElement("Language", "en-US"),
					new XElement("InformationType", "ItemRemoval"),
					new XElement("Path", @"Assets\VoiceMessages\en-US\ItemRemoval.wav")));

			items.Add(
				new XElement("Item",
					new XElement("Language", "de-DE"),
					new XElement("InformationType", "ItemRemoval"),
					new XElement("Path", @"Assets\VoiceMessages\de-DE\ItemRemoval.wav")));

			items.Add(
				new XElement("Item",
					new XElement("Language", "uk-UA"),
					new XElement("InformationType", "ItemRemoval"),
					new XElement("Path", @"Assets\VoiceMessages\uk-UA\ItemRemoval.wav")));

			return items;
		}
	}
}
