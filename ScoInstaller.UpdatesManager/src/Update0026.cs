/*
 * For the Solvonor chain, adds a root-level DiscountDetailsTimeoutMs of 10000 when the
 * configuration has none anywhere, keeps any value already there, and saves the document if it has
 * a root.
 */
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;
using System.Xml.Linq;
using System.Xml.XPath;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(26)]
    public class Update0026 : IUpdate
    {
        /// <summary>
        /// Updates Configuration.xml file
        /// </summary>
        public void Execute(UpdateContext context)
        {
            if (!context.ChainNameHelper.IsSolvonor)
                return;
            // The value is kept as a string because it is written verbatim as the element's text
            // content.
            const string discountDetailsTimeoutMsConstantValue = "10000";

            var config = Configuration.Instance.GetXDocument();
            var root = config.Root;

            if (root != null)
            {
                if (root.XPathSelectElement("//DiscountDetailsTimeoutMs") == null)
                    root.Add(new XElement("DiscountDetailsTimeoutMs", discountDetailsTimeoutMsConstantValue));
                Configuration.Instance.Save(config);
            }
        }
    }
}
