/*
 * For the Solvonor chain, adds a root-level BarcodeRegex with ^[0-9]*$ only if none exists. When
 * one is already present, whatever its value, the document is saved unchanged.
 */
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;
using System.Xml.Linq;
using System.Xml.XPath;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(25)]
    public class Update0025 : IUpdate
    {
        /// <summary>
        /// Updates Configuration.xml file
        /// </summary>
        public void Execute(UpdateContext context)
        {
            if (!context.ChainNameHelper.IsSolvonor)
                return;
            const string barcodeRegexConstantValue = "^[0-9]*$";

            var config = Configuration.Instance.GetXDocument();
            var root = config.Root;

            if (root != null)
            {
                // This existence check is what stops a repeated run from adding a second
                // BarcodeRegex element.
                if (root.XPathSelectElement("//BarcodeRegex") == null)
                    root.Add(new XElement("BarcodeRegex", barcodeRegexConstantValue));
                Configuration.Instance.Save(config);
            }
        }
    }
}
