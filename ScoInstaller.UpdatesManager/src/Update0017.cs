/*
 * For every chain, appends a Mapping that ties the SecurityScaleCustomerOwnBagTooHeavy app state
 * to the HardAlarm light pattern at priority 100.
 */
using ScoInstaller.UpdatesManager.Entities;
using System.Xml.Linq;
using System.Xml.XPath;
using ScoInstaller.UpdatesManager.Helpers;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(17)]
    public class Update0017 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
            var doc = Singleton<Configuration>.Instance.GetXDocument();
            // Unlike update 1, this looks for the path anywhere in the document. A missing
            // AppStateLightPatternMappings throws at Add.
            var appStateLightPatternMappings = doc.XPathSelectElement("//Lights/AppStateLightPatternMappings");
            appStateLightPatternMappings.Add(new XElement("Mapping",
                    new XElement("AppState", "SecurityScaleCustomerOwnBagTooHeavy"),
                    new XElement("Priority", 100),
                    new XElement("LightPattern", "HardAlarm")));

            Singleton<Configuration>.Instance.Save(doc);
        }
    }
}
