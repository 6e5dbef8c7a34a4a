/*
 * Rewrites the shared configuration document for the Ixlavan chain only. It replaces the
 * IdlenessDetector and AuditoryInformation sections with fixed defaults, forces
 * EnableAuditoryInformation to true and turns PaidBags/OneButtonMode off. The document is fetched
 * from the Configuration singleton, edited in memory and written back once through the same
 * singleton, so nothing is persisted until the final Save.
 */
namespace ScoInstaller.UpdatesManager.Updates
{
	using Helpers;
	using System.Collections.Generic;
	using System.Xml.Linq;
	using System.Xml.XPath;
	using Entities;

	/// <summary>
	/// Update: Added IdlenessDetector and AuditoryInformation to configuration file
	/// </summary>
	[UpdateNumber(77)]
	class Update0077 : IUpdate
	{
		public void Execute(UpdateContext context)
		{
			// Other chains return before loading, so their configuration is not rewritten at all.
			if (!context.ChainNameHelper.IsIxlavan)
				return;

			var configurationXDoc = Singleton<Configuration>.Instance.GetXDocument();

			var rootElement = configurationXDoc.Root;
			if (rootElement != null)
			{
				// The "//" search returns the first IdlenessDetector anywhere in the document, not
				// only under the root; removing it and appending a new one moves the section to
				// the end of the root.
				var idlenessDetector = rootElement.XPathSelectElement("//IdlenessDetector");
				idlenessDetector?.Remove();

				rootElement.Add(
					new XElement("IdlenessDetector",
						new XElement("Enabled", "true"),
						new XElement("IdleTimeInSeconds", "30")));

				var enableAuditoryInformation = rootElement.XPathSelectElement("//EnableAuditoryInformation");
				if (enableAuditoryInformation != null)
					enableAuditoryInformation.SetValue("true");
				else
					rootElement.Add(new XElement("EnableAuditoryInformation", "true"));

				var auditoryInformation = rootElement.XPathSelectElement("//AuditoryInformation");
				auditoryInformation?.Remove();

				// Any existing AuditoryInformation items are discarded; the rebuilt section holds
				// only the three AttendantIsComing entries.
				rootElement.Add(new XElement("AuditoryInformation", CreateAttendantIsComingAuditoryInformation()));

				var paidBags = rootElement.XPathSelectElement("//PaidBags");
				if (paidBags != null)
				{
					// Only a direct OneButtonMode child of PaidBags is matched; if PaidBags itself
					// is absent, no OneButtonMode is created.
					var oneButtonMode = paidBags.XPathSelectElement("OneButtonMode");
					if (oneButtonMode != null)
						oneButtonMode.SetValue("false");
					else
						paidBags.Add(new XElement("OneButtonMode", "false"));
				}
			}

			// Runs even when the document has no root, saving it unchanged.
			Singleton<Configuration>.Instance.Save(configurationXDoc);
		}

		/// <summary>
		/// Builds one Item per language (pl-PL, en-US, de-DE), each pointing to that language's
		/// AttendantIsComingBell.wav, as new unparented elements on every call.
		/// </summary>
		private IEnumerable<XElement> CreateAttendantIsComingAuditoryInformation()
		{
			var items = new List<XElement>();

			items.Add(
				new XElement("Item",
					new XElement("Language", "pl-PL"),
					new XElement("InformationType", "AttendantIsComing"),
					new XElement("Path", @"Assets\VoiceMessages\pl-PL\AttendantIsComingBell.wav")));

			items.Add(
				new XElement("Item",
					new XElement("Language", "en-US"),
					new XElement("InformationType", "AttendantIsComing"),
					new XElement("Path", @"Assets\VoiceMessages\en-US\AttendantIsComingBell.wav")));

			items.Add(
				new XElement("Item",
					new XElement("Language", "de-DE"),
					new XElement("InformationType", "AttendantIsComing"),
					new XElement("Path", @"Assets\VoiceMessages\de-DE\AttendantIsComingBell.wav")));

			return items;
		}
	}
}
