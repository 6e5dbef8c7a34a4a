/*
 * For the Evletro chain, makes sure the configuration has Flow/AskForLoyaltyCardBeforePayment set
 * to true. An existing element is overwritten; otherwise the element is appended to the first
 * Flow, and a Flow is created under the root when none exists. The document is then saved.
 */
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;
using System.Xml.Linq;
using System.Xml.XPath;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(22)]
    public class Update0022 : IUpdate
    {
        /// <summary>
        /// Updates Configuration.xml file
        /// </summary>
        public void Execute(UpdateContext context)
        {
            if (!context.ChainNameHelper.IsEvletro)
                return;

            var config = Configuration.Instance.GetXDocument();
            var root = config.Root;

            // The '//' path matches the first such element anywhere in the document, not only
            // directly under the root.
            var node = root.XPathSelectElement("//Flow/AskForLoyaltyCardBeforePayment");
            if (node != null)
                node.Value = "true";
            else
            {
                var el = root.XPathSelectElement("//Flow");
                if (el == null)
                {
                    // Querying again after the add returns the newly created Flow, so el is
                    // non-null for the append below.
                    root.Add(new XElement("Flow"));
                    el = root.XPathSelectElement("//Flow");
                }

                el.Add(new XElement("AskForLoyaltyCardBeforePayment", "true"));
            }

            Configuration.Instance.Save(config);
        }
    }
}
