/*
 * Runs only when IsSolvonor is true, and removes duplicate voice items from the first
 * AuditoryInformation element. For each language and information type it keeps only the first Item
 * in document order. Items are collected into a dictionary keyed by those two values, the element
 * is emptied, and the kept items are added back. The document is saved even when no
 * AuditoryInformation exists.
 */
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using System.Xml.Linq;
using System.Xml.XPath;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(69)]
    public class Update0069 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
            if (!context.ChainNameHelper.IsSolvonor)
            {
                return;
            }

            /*
             *<Item><Language>pl-PL</Language><InformationType>AttendantIsComing</InformationType><Path>Assets\VoiceMessages\AttendantIsComingBell.wav</Path></Item>
             *<Item><Language>pl-PL</Language><InformationType>AttendantIsComing</InformationType><Path>Assets\VoiceMessages\pl-PL\AttendantIsComingBell.wav</Path></Item>
             *<Item><Language>pl-PL</Language><InformationType>ItemNotFound</InformationType><Path>Assets\VoiceMessages\pl-PL\ItemNotFound.wav</Path><RepeatInterval>90000</RepeatInterval></Item>
             *
             * Update nie działa poprawnie w sytuacji, gdy występuje element Item z InformationType='AttendantIsComing' && Path value="Assets\VoiceMessages\AttendantIsComingBell.wav"
             */

            var xml = Singleton<Configuration>.Instance.GetXDocument();
            var auditory = xml.Root?.XPathSelectElement("//AuditoryInformation");

            if (auditory != null)
            {
                var dictionary = new Dictionary<string, XElement>();
                foreach (var item in auditory.Elements().Where(x => x.Name == "Item"))
                {
                    try
                    {
                        XElement language = item.XPathSelectElement("Language");
                        XElement informationType = item.XPathSelectElement("InformationType");

                        // A missing Language or InformationType contributes an empty string to the
                        // key. For example, a pl-PL item with no InformationType gets the key
                        // pl-PL:, and items lacking both share the key made of the colon alone.
                        string key = language?.Value + ":" + informationType?.Value;

                        if (!dictionary.ContainsKey(key))
                        {
                            dictionary.Add(key, item);
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                }

                // RemoveAll also drops attributes, comments and any child other than Item, so only
                // the items kept in the dictionary survive.
                auditory.RemoveAll();

                foreach (var item in dictionary.Values)
                {
                    auditory.Add(item);
                }
            }

            Singleton<Configuration>.Instance.Save(xml);
        }
    }
}
