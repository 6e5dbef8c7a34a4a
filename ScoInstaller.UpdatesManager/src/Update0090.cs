/*
 * Adds log retention defaults to the configuration. Under the first Logs element found anywhere in
 * the document, it adds DaysToDeleteLogs with 60 and DaysToArchiveLogs with 30, each only when
 * missing, so values that are already there are kept.
 */
using System.Xml.XPath;
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;
using System.Xml.Linq;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(90)]
    public class Update0090 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
            var config = Configuration.Instance.GetXDocument();
            var logs = config.Root?.XPathSelectElement("//Logs");
            // With no Logs element nothing is added, but the document is still saved below.
            if (logs != null)
            {
                if (logs.XPathSelectElement("DaysToDeleteLogs") == null)
                {
                    logs.Add(new XElement("DaysToDeleteLogs", "60"));
                }

                if (logs.XPathSelectElement("DaysToArchiveLogs") == null)
                {
                    logs.Add(new XElement("DaysToArchiveLogs", "30"));
                }
            }

            Configuration.Instance.Save(config);
        }
    }
}
