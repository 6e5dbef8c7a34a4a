/*
 * For the IsEvletro chain, appends three settings to the first SecurityScaleConfiguration found
 * anywhere in Config.xml: TareScaleBeforeEveryTransaction true, EmptyScaleLimitInGrams 30 and
 * EmptyScaleWaitTimeoutInSeconds 60.
 */
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;
using System.Xml.Linq;
using System.Xml.XPath;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(15)]
    public class Update0015 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
            if (context.ChainNameHelper.IsEvletro)
            {
                var doc = Singleton<Configuration>.Instance.GetXDocument();
                var node = doc.XPathSelectElement("//SecurityScaleConfiguration");

                // Without that element nothing is added or saved, but the update still counts as
                // executed.
                if (node == null)
                    return;

                node.Add(new XElement("TareScaleBeforeEveryTransaction", true));
                node.Add(new XElement("EmptyScaleLimitInGrams", 30));
                node.Add(new XElement("EmptyScaleWaitTimeoutInSeconds", 60));

                Singleton<Configuration>.Instance.Save(doc);
            }
        }
    }
}
