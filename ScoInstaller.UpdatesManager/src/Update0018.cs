/*
 * For the IsEvletro chain, appends LoyaltyCardPaymentEnabled false as the last child of the
 * Config.xml root.
 */
using ScoInstaller.UpdatesManager.Entities;
using System.Xml.Linq;
using System.Xml.XPath;
using ScoInstaller.UpdatesManager.Helpers;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(18)]
    public class Update0018 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
            if (context.ChainNameHelper.IsEvletro)
            {
                var doc = Singleton<Configuration>.Instance.GetXDocument();
                var rootNode = doc.Root;

                // XElement writes the bool as lowercase "false".
                rootNode.Add(new XElement("LoyaltyCardPaymentEnabled", false));

                Singleton<Configuration>.Instance.Save(doc);
            }
        }
    }
}
