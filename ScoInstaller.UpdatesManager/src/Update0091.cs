/*
 * Appends a new Logs element holding DaysToDeleteLogs 60 and DaysToArchiveLogs 30 to the root when
 * no Logs element exists at any depth. An existing Logs element is left as it is, even when it
 * lacks either setting.
 */
using System.Xml.XPath;
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;
using System.Xml.Linq;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(91)]
    public class Update0091 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
            var config = Configuration.Instance.GetXDocument();
            var root = config.Root;
            var logs = root?.XPathSelectElement("//Logs");

            if (root != null && logs == null)
            {
                root.Add(new XElement("Logs",
                    new XElement("DaysToDeleteLogs", "60"),
                    new XElement("DaysToArchiveLogs", "30")));
            }
            Configuration.Instance.Save(config);
        }
    }
}
