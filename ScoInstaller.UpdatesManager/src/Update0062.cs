/*
 * For IsSolvonor only, appends a uk-UA AttendantIsComing voice prompt Item to the first
 * AuditoryInformation, creating that element at the root if absent. The Item carries a sound file
 * path and a RepeatInterval of 90000.
 */
using System.Xml.Linq;
using System.Xml.XPath;
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(62)]
    public class Update0062 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
			if (!context.ChainNameHelper.IsSolvonor) return;
			var configDoc = Singleton<Configuration>.Instance.GetXDocument();
			var configRoot = configDoc.Root;
			if (configRoot != null)
			{
				var auditoryInformationNode = configRoot?.XPathSelectElement("//AuditoryInformation");
				if (auditoryInformationNode == null)
				{
					configRoot.Add(new XElement("AuditoryInformation"));
					auditoryInformationNode = configRoot?.XPathSelectElement("//AuditoryInformation");
				}
				// No check is made for an existing AttendantIsComing Item, so each run adds
				// another. The Path is a verbatim string, so its backslashes stay literal.
				auditoryInformationNode?.Add(new XElement("Item",
					new XElement("Language", "uk-UA"),
					new XElement("InformationType", "AttendantIsComing"),
					new XElement("Path", @"Assets\VoiceMessages\uk-UA\AttendantIsComing.wav"),
					new XElement("RepeatInterval", "90000")));
			}
			Singleton<Configuration>.Instance.Save(configDoc);
		}
    }
}
