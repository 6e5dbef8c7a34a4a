/*
 * For the IsEvletro chain, adds DefaultAmount 0 and OneButtonMode true to Root/PaidBags.
 */
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(13)]
    public class Update0013 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
            if (context.ChainNameHelper.IsEvletro)
            { 
                var doc = Singleton<Configuration>.Instance.GetXmlDocument();
                var paidBagsNode = doc["Root"]["PaidBags"];

                var defaultAmountNode = doc.CreateElement("DefaultAmount");
                defaultAmountNode.InnerText = "0";
                // Both elements are appended after the existing children, with no check for
                // elements of the same name. A missing PaidBags leaves paidBagsNode null.
                paidBagsNode.AppendChild(defaultAmountNode);

                var oneButtonModeNode = doc.CreateElement("OneButtonMode");
                oneButtonModeNode.InnerText = "true";
                paidBagsNode.AppendChild(oneButtonModeNode);

                Singleton<Configuration>.Instance.Save(doc);
            }
        }
    }
}
