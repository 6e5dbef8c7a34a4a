/*
 * Runs only when IsIxlavan is true, and turns EnableAuditoryInformation on, adding it under the
 * root if missing. It then replaces the AttendantIsComing voice items in the first
 * AuditoryInformation element with three new ones from CreateAttendantIsComingAuditoryInformation.
 * If no AuditoryInformation exists, one is created under the root holding just those three items.
 * The document is then saved.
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
    /// Ixlavan - aktualizacja konfiguracji
    /// zmiana na AttendantIsComing
    /// </summary>
    [UpdateNumber(76)]
    class Update0076 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
            if (!context.ChainNameHelper.IsIxlavan)
            {
                return;
            }

            var xml = Singleton<Configuration>.Instance.GetXDocument();
            var root = xml.Root;
            if (root != null)
            {
                var element = root.XPathSelectElement("//EnableAuditoryInformation");

                if (element != null)
                {
                    element.SetValue("true");
                }
                else
                {
                    root.Add(new XElement("EnableAuditoryInformation", "true"));
                }

                var auditory = root.XPathSelectElement("//AuditoryInformation");

                if (auditory == null)
                {
                    root.Add(new XElement("AuditoryInformation", CreateAttendantIsComingAuditoryInformation()));
                }
                else
                {
                    // ToList takes a snapshot before removing, so the removal does not disturb the
                    // lazy XPath enumeration. Only AttendantIsComing Items that are direct
                    // children are removed, and other information types are kept.
                    auditory.XPathSelectElements("Item[InformationType='AttendantIsComing']").ToList().ForEach(n => n.Remove());
                    auditory.Add(CreateAttendantIsComingAuditoryInformation());
                }
            }

            Singleton<Configuration>.Instance.Save(xml);
        }

        /// <summary>
        /// Builds three Items, for pl-PL, en-US and de-DE only, each with its own language folder
        /// in Path, such as Assets\VoiceMessages\en-US\AttendantIsComingBell.wav. Whether passed to
        /// the XElement constructor or to Add, the sequence adds each item as a separate child.
        /// </summary>
        private IEnumerable<XElement> CreateAttendantIsComingAuditoryInformation()
        {
            var list = new List<XElement>();

            list.Add(new XElement("Item",
                new XElement("Language", "pl-PL"),
                new XElement("InformationType", "AttendantIsComing"),
                new XElement("Path", @"Assets\VoiceMessages\pl-PL\AttendantIsComingBell.wav")
                )
            );

            list.Add(new XElement("Item",
                new XElement("Language", "en-US"),
                new XElement("InformationType", "AttendantIsComing"),
                new XElement("Path", @"Assets\VoiceMessages\en-US\AttendantIsComingBell.wav")
                )
            );

            list.Add(new XElement("Item",
                new XElement("Language", "de-DE"),
                new XElement("InformationType", "AttendantIsComing"),
                new XElement("Path", @"Assets\VoiceMessages\de-DE\AttendantIsComingBell.wav")
                )
            );

            return list;
        }
    }
}
