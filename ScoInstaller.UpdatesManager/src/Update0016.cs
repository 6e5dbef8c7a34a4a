/*
 * For the IsSolvonor chain, sets PaidBags/AskForAmountMode to 3 and adds a BagPrice element
 * holding the text 0,49zł.
 */
using ScoInstaller.UpdatesManager.Entities;
using System.Xml.Linq;
using System.Xml.XPath;
using ScoInstaller.UpdatesManager.Helpers;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(16)]
    public class Update0016 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
            if (context.ChainNameHelper.IsSolvonor)
            {
                var doc = Singleton<Configuration>.Instance.GetXDocument();
                // Uses the first PaidBags found anywhere in the document. Its AskForAmountMode
                // child must exist; if PaidBags or that child is missing, the lookup returns null
                // and the next lines throw.
                var paidBags = doc.XPathSelectElement("//PaidBags");

                paidBags.XPathSelectElement("AskForAmountMode").SetValue("3");
                paidBags.Add(new XElement("BagPrice", "0,49zł"));

                Singleton<Configuration>.Instance.Save(doc);
            }
        }
    }
}
