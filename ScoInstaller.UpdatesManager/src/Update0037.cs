/*
 * For the Solvonor chain, walks the Item elements returned by the '//Item' query run from the
 * AuditoryInformation section. It appends RepeatInterval 2000 to each and changes AudioFiles to
 * VoiceMessages in its Path text. The document is saved even when the section is missing.
 */
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;
using System.Xml.Linq;
using System.Xml.XPath;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(37)]
    public class Update0037 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
            if (!context.ChainNameHelper.IsSolvonor)
                return;

            var config = Configuration.Instance.GetXDocument();
            var auditoryInformationElement = config.Root?.XPathSelectElement("//AuditoryInformation");

            if (auditoryInformationElement != null)
            {
                foreach (var informationItemElement in auditoryInformationElement.XPathSelectElements("//Item"))
                {
                    informationItemElement.Add(new XElement("RepeatInterval", 2000));

                    var pathElement = informationItemElement.XPathSelectElement("./Path");
					if (pathElement != null)
					{
						 // Example: Assets\AudioFiles\pl-PL\a.wav becomes
						 // Assets\VoiceMessages\pl-PL\a.wav; paths without AudioFiles stay as they
						 // are.
						 pathElement.Value = pathElement.Value?.Replace("AudioFiles", "VoiceMessages");
					}
                }
			}
            Configuration.Instance.Save(config);
        }
    }
}
