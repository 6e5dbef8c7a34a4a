/*
 * Runs only when IsSolvonor is true, and resets AllowCustomerVoidEntries in the first Flow element
 * to None. The setting is preceded by the comment listing its allowed values, and Flow is created
 * under the root when missing.
 */
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace ScoInstaller.UpdatesManager.Updates
{
    /// <summary>
    /// Zmiana wartości domyślnej na wartość None, dla problemu z moduleRuleException: Lack of original item
    /// </summary>
    [UpdateNumber(67)]
    public class Update0067 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
            if (!context.ChainNameHelper.IsSolvonor)
            {
                return;
            }

            var xml = Singleton<Configuration>.Instance.GetXDocument();
            var root = xml.Root;

            if (root != null)
            {
                var flow = root.XPathSelectElement("//Flow");

                if (flow != null)
                {
                    // The first matching comment and the existing setting are removed before both
                    // are appended at the end of Flow. This keeps a single comment and a single
                    // element even if the update runs again. The comment text must match exactly,
                    // spaces included.
                    flow.Nodes().FirstOrDefault(x => (x as XComment)?.Value == " None, Last, All ")?.Remove();
                    flow.XPathSelectElement("AllowCustomerVoidEntries")?.Remove();
                }
                else
                {
                    root.Add(new XElement("Flow"));
                    flow = root.XPathSelectElement("//Flow");
                }

                flow?.Add(new XComment(" None, Last, All "));
                flow?.Add(new XElement("AllowCustomerVoidEntries", "None"));
            }

            Singleton<Configuration>.Instance.Save(xml);
        }
    }
}
