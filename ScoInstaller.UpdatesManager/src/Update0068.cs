/*
 * Runs only when IsSolvonor is true, and appends an ItemNotFound voice item with a RepeatInterval
 * of 90000 for each of pl-PL, en-US, de-DE and uk-UA. The items go into the first
 * AuditoryInformation element, which is created under the root if absent.
 */
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Xml.XPath;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(68)]
    public class Update0068 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
            if (!context.ChainNameHelper.IsSolvonor)
            {
                return;
            }

            var xml = Singleton<Configuration>.Instance.GetXDocument();
            var root = xml.Root;
            var auditory = root?.XPathSelectElement("//AuditoryInformation");

            if (auditory == null)
            {
                root?.Add(new XElement("AuditoryInformation"));
                auditory = root?.XPathSelectElement("//AuditoryInformation");
            }

            var languages = new List<string> { "pl-PL", "en-US", "de-DE", "uk-UA" };

            // Nothing checks for ItemNotFound items already present, so any existing ones stay
            // next to the four new items. The Path is built as in
            // Assets\VoiceMessages\pl-PL\ItemNotFound.wav.
            foreach (var lang in languages)
            {
                auditory?.Add(new XElement("Item",
                    new XElement("Language", lang),
                    new XElement("InformationType", "ItemNotFound"),
                    new XElement("Path", @"Assets\VoiceMessages\" + lang + @"\ItemNotFound.wav"),
                    new XElement("RepeatInterval", @"90000")
                    ));
            }

            Singleton<Configuration>.Instance.Save(xml);
        }
    }
}
