/*
 * For the Tormelia chain, appends HandleNonWeightingItem with value true to the first CheckItem
 * element found anywhere in the configuration. The element is built even when no CheckItem exists;
 * in that case nothing is added, and the document is saved as it was.
 */
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;
using System.Xml.Linq;
using System.Xml.XPath;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(28)]
    public class Update0028 : IUpdate
    {
        /// <summary>
        /// Updates Configuration.xml file
        /// </summary>
        public void Execute(UpdateContext context)
        {
            if (!context.ChainNameHelper.IsTormelia)
                return;

            var config = Configuration.Instance.GetXDocument();
            var root = config.Root;

            if (root != null)
            {
                var checkItem = root.XPathSelectElement("//CheckItem");

                var element = XElement.Parse("<HandleNonWeightingItem>true</HandleNonWeightingItem>");
                if (checkItem != null)
                    checkItem.Add(element);
                Configuration.Instance.Save(config);
            }
        }
    }
}
