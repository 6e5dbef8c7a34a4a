/*
 * Runs only when ChainNameHelper.IsTormelia is true, and sets AskForLoyaltyCardBeforePayment under
 * Flow to true. When Flow is missing, it first creates Flow under the root. The document is loaded
 * from, and saved back through, the Configuration singleton.
 */
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;
using System.Xml.Linq;
using System.Xml.XPath;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(64)]
    public class Update0064 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
            if (!context.ChainNameHelper.IsTormelia)
            {
                return;
            }

            var xml = Singleton<Configuration>.Instance.GetXDocument();
            var root = xml.Root;

            if (root != null)
            {
                // The path matches anywhere in the tree, and only the first match is set. When
                // nothing matches, the setting is appended to the first Flow found.
                XElement element = root.XPathSelectElement("//Flow/AskForLoyaltyCardBeforePayment");
                if (element != null)
                {
                    element.SetValue("true");
                }
                else
                {
                    XElement flow = root.XPathSelectElement("//Flow");

                    if (flow == null)
                    {
                        root.Add(new XElement("Flow"));

                        flow = root?.XPathSelectElement("//Flow");
                    }

                    flow?.Add(new XElement("AskForLoyaltyCardBeforePayment", "true"));
                }
            }

            Singleton<Configuration>.Instance.Save(xml);
        }
    }
}
