/*
 * For the Evletro chain, fills in the missing Enabled (true) and
 * BagScalePutDownMessageOnSecurityDisabledTimeout (3) children of the first
 * SecurityScaleConfiguration element and leaves existing values as they are. When that section is
 * absent nothing is added, but the document is still saved; a document without a root is not
 * saved.
 */
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;
using System.Xml.Linq;
using System.Xml.XPath;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(23)]
    public class Update0023 : IUpdate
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

            if (root != null)
            {
                var typeOfScale = root.XPathSelectElement("//SecurityScaleConfiguration");

                if (typeOfScale != null)
                {
                    // Each child is checked on its own, so a section that already has Enabled
                    // gains only the timeout.
                    if (root.XPathSelectElement("//SecurityScaleConfiguration/Enabled") == null)
                        typeOfScale.Add(new XElement("Enabled", "true"));
                    if (root.XPathSelectElement("//SecurityScaleConfiguration/BagScalePutDownMessageOnSecurityDisabledTimeout") == null)
                        typeOfScale.Add(new XElement("BagScalePutDownMessageOnSecurityDisabledTimeout", "3"));
                }
                Configuration.Instance.Save(config);
            }
        }
    }
}
