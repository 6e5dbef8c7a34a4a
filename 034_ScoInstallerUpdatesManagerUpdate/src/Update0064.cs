using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;
using System.Xml.Linq;
using System.Xml.XPath;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(64)]
    public class Update0064 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
            if (!context.ChainNameHelper.IsTormelia)
            {
                return;
            }

            var xml = Singleton<Configuration>.Instance.GetXDocument();
            var root = xml.Root;

            if (root != null)
            {
                XElement element = root.XPathSelectElement("//Flow/AskForLoyaltyCardBeforePayment");
                if (element != null)
                {
                    element.SetValue("true");
                }
                else
                {
                    XElement element2 = root.XPathSelectElement("//Flow");

                    if (element2 == null)
                    {
                        root.Add(new XElement("Flow"));

                        element2 = root?.XPathSelectElement("//Flow");
                    }

                    element2?.Add(new XElement("AskForLoyaltyCardBeforePayment", "true"));
                }
            }

            Singleton<Configuration>.Instance.Save(xml);
        }
    }
}
