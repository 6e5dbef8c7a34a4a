/*
 * For the Ixlavan chain, adds a disabled PriceChecker section with a local server address and idle
 * time to Config.xml if none exists. The section goes immediately before Plugins when that element
 * is present, otherwise at the end of the root.
 */
using System.Xml.Linq;
using System.Xml.XPath;
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(104)]
    public class Update0104 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
            if (!context.ChainNameHelper.IsIxlavan)
            {
                return;
            }

            var xDocument = Configuration.Instance.GetXDocument();
            var rootElement = xDocument.Root;
            if (rootElement == null)
            {
                return;
            }
            
            var priceCheckerConfiguration = rootElement.XPathSelectElement("PriceChecker");
            // An existing PriceChecker is left as it is and nothing is saved, so running the
            // update again changes nothing.
            if (priceCheckerConfiguration != null)
            {
                return;
            }

            priceCheckerConfiguration = new XElement("PriceChecker",
                new XElement("Enabled", "false"),
                new XElement("ServerUri", "http://127.0.0.1:8008/PriceChecker/v1"),
                new XElement("IdleTimeInSeconds", "5"));

            var pluginsElement = rootElement.XPathSelectElement("Plugins");
            if (pluginsElement != null)
            {
                // Placing the section before Plugins keeps Plugins after it in the file.
                pluginsElement.AddBeforeSelf(priceCheckerConfiguration);
            }
            else
            {
                rootElement.Add(priceCheckerConfiguration);
            }

            // Only the branch that inserted the section reaches this save.
            Configuration.Instance.Save(xDocument);
        }
    }
}
