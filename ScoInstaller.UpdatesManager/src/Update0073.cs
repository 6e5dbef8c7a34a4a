/*
 * Runs for every chain and sets the first ShowDiscountDetailsOnCustomerReceipt element found
 * anywhere in the configuration to false. When that element is missing the document is left
 * unchanged, and it is saved through the Configuration singleton either way.
 */
using ScoInstaller.UpdatesManager;
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;
using ScoInstaller.UpdatesManager.Updates;
using System.Xml.XPath;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(73)]
    class Update0073 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
            var xml = Singleton<Configuration>.Instance.GetXDocument();
            var root = xml.Root;

            if (root != null)
            {
                root.XPathSelectElement("//ShowDiscountDetailsOnCustomerReceipt")?.SetValue("false");
            }

            Singleton<Configuration>.Instance.Save(xml);
        }
    }
}
