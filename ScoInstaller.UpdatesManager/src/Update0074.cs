/*
 * Runs only when IsSolvonor is true, and sets the first ShowDiscountDetailsOnCustomerReceipt
 * element found anywhere in the configuration to true. Nothing is added when the element is
 * missing, yet the document is still saved.
 */
using ScoInstaller.UpdatesManager;
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;
using ScoInstaller.UpdatesManager.Updates;
using System.Xml.XPath;

namespace ScoInstaller.UpdatesManager.Updates
{
    /// <summary>
    /// Zmiana na true w ScoConf.xml /Configuration/ShowDiscountDetailsOnCustomerReceipt
    /// </summary>
    [UpdateNumber(74)]
    class Update0074 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
            if (!context.ChainNameHelper.IsSolvonor)
            {
                return;
            }

            var xml = Singleton<Configuration>.Instance.GetXDocument();
            var root = xml.Root;

            if (root != null)
            {
                root.XPathSelectElement("//ShowDiscountDetailsOnCustomerReceipt")?.SetValue("true");
            }

            Singleton<Configuration>.Instance.Save(xml);
        }
    }
}
