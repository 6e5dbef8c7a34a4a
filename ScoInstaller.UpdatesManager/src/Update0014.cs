/*
 * For the IsEvletro chain, appends ResetScaleOnLineOpen true to the first
 * SecurityScaleConfiguration element found anywhere in Config.xml.
 */
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;
using System.Xml.Linq;
using System.Xml.XPath;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(14)]
    public class Update0014 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
            if (context.ChainNameHelper.IsEvletro)
            {
                var doc = Singleton<Configuration>.Instance.GetXDocument();
                var node = doc.XPathSelectElement("//SecurityScaleConfiguration");

                // When that element is absent, the method returns before saving, but the number is
                // still recorded.
                if (node == null)
                    return;

                node.Add(new XElement("ResetScaleOnLineOpen", true));

                Singleton<Configuration>.Instance.Save(doc);
            }
        }
    }
}
