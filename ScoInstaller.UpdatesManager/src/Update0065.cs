/*
 * Runs for every chain and adds ShowVersionNumber with value false to the first Flow element when
 * Flow has no such child. Flow is created under the root if needed, and the document is then
 * saved.
 */
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;
using System.Xml.Linq;
using System.Xml.XPath;

namespace ScoInstaller.UpdatesManager.Updates
{
    /// <summary>
    /// DTM-15028 - aktualizacja konfiguracji, numer wersji na ekranie uruchomieniowym.
    /// </summary>
    [UpdateNumber(65)]
    public class Update0065 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
            var xml = Singleton<Configuration>.Instance.GetXDocument();
            var root = xml.Root;
            var flow = root?.XPathSelectElement("//Flow");

            if (flow == null)
            {
                root?.Add(new XElement("Flow"));
                flow = root?.XPathSelectElement("//Flow");
            }

            // Only a direct child of Flow counts here. An existing value is left as it is, so
            // running the update twice never adds a second element.
            if (flow?.XPathSelectElement("ShowVersionNumber") == null)
            {
                flow?.Add(new XElement("ShowVersionNumber", false));
            }

            Singleton<Configuration>.Instance.Save(xml);
        }
    }
}
