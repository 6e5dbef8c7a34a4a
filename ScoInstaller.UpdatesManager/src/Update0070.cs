/*
 * Runs only when IsSolvonor is true, and rebuilds the first AuditoryInformation element grouped by
 * information type. It also adds a uk-UA voice item to every type that lacks one. Items are
 * indexed by information type and then by language, and the element is emptied. Each group's items
 * are then added back, followed where needed by a uk-UA copy of the group's first item. The
 * document is always saved afterwards.
 */
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(70)]
    public class Update0070 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
            if (!context.ChainNameHelper.IsSolvonor)
            {
                return;
            }

            var xml = Singleton<Configuration>.Instance.GetXDocument();
            var auditory = xml.Root?.XPathSelectElement("//AuditoryInformation");

            if (auditory != null)
            {
                var dictInformationTypeAndDictLanguage = new Dictionary<string, IDictionary<string, XElement>>();
                foreach (var item in auditory.Elements().Where(x => x.Name == "Item"))
                {
                    try
                    {
                        string language = item.XPathSelectElement("Language")?.Value;
                        string informationType = item.XPathSelectElement("InformationType")?.Value;

                        // Items lacking Language or InformationType are not indexed, so they
                        // disappear when the element is emptied. A second item with the same type
                        // and language makes the inner Add throw; the empty catch ignores it, and
                        // only the first item is kept.
                        if (language != null && informationType != null)
                        {
                            if (!dictInformationTypeAndDictLanguage.ContainsKey(informationType))
                            {
                                dictInformationTypeAndDictLanguage.Add(informationType, new Dictionary<string, XElement>());
                            }

                            dictInformationTypeAndDictLanguage[informationType].Add(language, item);
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                }

                auditory.RemoveAll();

                foreach (var naughtyDogSomODictionaries in dictInformationTypeAndDictLanguage.Values)
                {
                    foreach (var item in naughtyDogSomODictionaries.Values)
                    {
                        auditory.Add(item);
                    }

                    try
                    {
                        if (!naughtyDogSomODictionaries.ContainsKey("uk-UA"))
                        {
                            var item = naughtyDogSomODictionaries.Values.FirstOrDefault();

                            if (item != null)
                            {
                                var ukItem = new XElement("Item");

                                foreach (var element in item.Elements())
                                {
                                    string ukValue = element.Value;
                                    if (element.Name == "Language")
                                    {
                                        ukValue = "uk-UA";
                                    }
                                    else if (element.Name == "Path")
                                    {
                                        ukValue = ukValue.Replace("pl-PL", "uk-UA").Replace("en-US", "uk-UA").Replace("de-DE", "uk-UA");
                                    }

                                    ukItem.Add(new XElement(element.Name, ukValue));
                                }

                                auditory.Add(ukItem);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }

            Singleton<Configuration>.Instance.Save(xml);
        }
    }
}
