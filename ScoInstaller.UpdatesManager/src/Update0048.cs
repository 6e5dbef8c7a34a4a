/*
 * Unless ChainNameHelper reports IsAltaRel, gives the first Flow element a
 * DefaultInterfaceLanguage of "pl-pl" when it has none, then saves the document.
 */
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(48)]
    public class Update0048 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
			if (context.ChainNameHelper.IsAltaRel) return;
			var configDoc = Singleton<Configuration>.Instance.GetXDocument();
            var flowNode = configDoc.Root?.XPathSelectElement("//Flow");
			if (flowNode != null)
			{
				// Only direct child elements are checked, so a DefaultInterfaceLanguage nested
				// deeper under Flow does not stop the add.
				if (!flowNode.Nodes().Any(x => x is XElement element && element.Name == "DefaultInterfaceLanguage"))
					flowNode.Add(new XElement("DefaultInterfaceLanguage", "pl-pl"));
			}
			Singleton<Configuration>.Instance.Save(configDoc);
		}
    }
}
