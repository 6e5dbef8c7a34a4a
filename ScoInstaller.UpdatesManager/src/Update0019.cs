/*
 * For every chain, adds BarcodeScannedWeighedItemsTolerance 15 under
 * SecurityScaleConfiguration/Behaviors/CheckItem, the same element that update 4 extends.
 */
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;
using System.Xml.Linq;
using System.Xml.XPath;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(19)]
    public class Update0019 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
            var doc = Singleton<Configuration>.Instance.GetXDocument();
            var securityScaleCheckItem = doc.XPathSelectElement("//SecurityScaleConfiguration/Behaviors/CheckItem");

            // If the path is missing, the update returns without saving but is still recorded as
            // executed.
            if (securityScaleCheckItem == null)
                return;

            securityScaleCheckItem.Add(new XElement("BarcodeScannedWeighedItemsTolerance", 15));

            Singleton<Configuration>.Instance.Save(doc);
        }
    }
}
