/*
 * For the Tormelia chain, adds English and Polish DoNotPutItemOnSecurityScale voice-message
 * entries to the first AuditoryInformation element. The check for an existing Item with that
 * InformationType guards the whole step, so once any such entry exists, neither language is added
 * again. This is what lets Update0032 call it a second time without duplicating entries.
 */
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;
using System.Xml.Linq;
using System.Xml.XPath;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(29)]
    public class Update0029 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
            if (!context.ChainNameHelper.IsTormelia)
                return;

            var config = Configuration.Instance.GetXDocument();
            var root = config.Root;
            if (root == null)
                return;

            if (root.XPathSelectElement("//Item[InformationType='DoNotPutItemOnSecurityScale']") == null)
            {
                var auditoryInformation = root.XPathSelectElement("//AuditoryInformation");
                foreach (var language in new[] { "en-US", "pl-PL" })
                {
                    // For language pl-PL the resulting Path is
                    // Assets\VoiceMessages\pl-PL\DoNotPutItemOnSecurityScale.wav; the verbatim
                    // interpolated string keeps the backslashes literal.
                    var item = XElement.Parse($@"<Item>
						<Language>{language}</Language>
						<InformationType>DoNotPutItemOnSecurityScale</InformationType>
						<Path>Assets\VoiceMessages\{language}\DoNotPutItemOnSecurityScale.wav</Path>
					</Item>");
                    // Without an AuditoryInformation section the items are discarded, yet the
                    // document is still saved.
                    auditoryInformation?.Add(item);
                    Configuration.Instance.Save(config);
                }
            }
        }
    }
}
