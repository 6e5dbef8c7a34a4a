/*
 * Runs only when IsSolvonor is true, and replaces the contents of the first
 * PaymentIdlenessDetector element, creating it under the root if absent. The new contents are
 * Enabled true, IdleTimeInSeconds 15 and MessagesWithSoundAlert enterNumberOnPinPad, and the
 * document is then saved.
 */
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;
using System.Xml.Linq;
using System.Xml.XPath;

namespace ScoInstaller.UpdatesManager.Updates
{
    /// <summary>
    /// Dodanie funkcjonalni Pip & Pay
    /// </summary>
    [UpdateNumber(71)]
    public class Update0071 : IUpdate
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
                var pipAndPay = root.XPathSelectElement("//PaymentIdlenessDetector");

                if (pipAndPay == null)
                {
                    root.Add(new XElement("PaymentIdlenessDetector"));
                    pipAndPay = root?.XPathSelectElement("//PaymentIdlenessDetector");
                }

                // RemoveAll clears both children and attributes first. Previous settings are
                // therefore discarded, and the three values are not duplicated when the update
                // runs again.
                pipAndPay?.RemoveAll();

                pipAndPay?.Add(new XElement("Enabled", "true"));
                pipAndPay?.Add(new XElement("IdleTimeInSeconds", "15"));
                pipAndPay?.Add(new XElement("MessagesWithSoundAlert", "enterNumberOnPinPad"));
            }

            Singleton<Configuration>.Instance.Save(xml);
        }
    }
}
