/*
 * Runs only when ChainNameHelper.IsSolvonor is true, and gives every FollowPinPadCommands voice
 * item a RepeatInterval of 2000. If AuditoryInformation exists and holds such items, each item's
 * interval is set or added. If it holds none, or if AuditoryInformation has to be created under
 * the root, AddFollowPinPadItems appends one item per language. The document is then saved through
 * the Configuration singleton.
 */
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace ScoInstaller.UpdatesManager.Updates
{
    /// <summary>
    /// Zwiekszenie interwały powiadamianie o urzyciu panelu pin-pad
    /// </summary>
    [UpdateNumber(66)]
    public class Update0066 : IUpdate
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

            if (auditory != null)
            {
                // The search runs from the root over the whole document, so matching items outside
                // AuditoryInformation are changed too. Converting to an array lets Any and the
                // loop share one evaluation of the query.
                var commandItems = root.XPathSelectElements("//Item[InformationType='FollowPinPadCommands']");
                var xElements = commandItems as XElement[] ?? commandItems.ToArray();

                if (xElements.Any())
                {
                    foreach (var commandItem in xElements)
                    {
                        var re = commandItem.XPathSelectElement("RepeatInterval");

                        if (re != null)
                        {
                            re.SetValue("2000");
                        }
                        else
                        {
                            commandItem.Add(new XElement("RepeatInterval", @"2000"));
                        }
                    }
                }
                else
                {
                    AddFollowPinPadItems(auditory);
                }
            }
            else
            {
                root?.Add(new XElement("AuditoryInformation"));
                auditory = root?.XPathSelectElement("//AuditoryInformation");

                if (auditory != null)
                {
                    AddFollowPinPadItems(auditory);
                }
            }

            Singleton<Configuration>.Instance.Save(xml);
        }

        /// <summary>
        /// Appends four Items, one each for pl-PL, en-US, de-DE and uk-UA. Each Path puts the
        /// language folder in the middle, for example
        /// Assets\VoiceMessages\de-DE\FollowPinPadCommands.wav.
        /// </summary>
        private void AddFollowPinPadItems(XElement auditory)
        {
            var languages = new List<string> { "pl-PL", "en-US", "de-DE", "uk-UA" };

            foreach (var lang in languages)
            {
                auditory.Add(new XElement("Item",
                    new XElement("Language", lang),
                    new XElement("InformationType", "FollowPinPadCommands"),
                    new XElement("Path", @"Assets\VoiceMessages\" + lang + @"\FollowPinPadCommands.wav"),
                    new XElement("RepeatInterval", @"2000")));
            }
        }
    }
}
