/*
 * For IsLanmerio or IsTormelia, replaces every DefaultInterfaceLanguage in the document with a
 * single one set to "pl-pl" under the first Flow element. Flow is created at the root if absent.
 */
using System.Xml.Linq;
using System.Xml.XPath;
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(49)]
    public class Update0049 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
			if (!context.ChainNameHelper.IsLanmerio && !context.ChainNameHelper.IsTormelia) return;
			var configDoc = Singleton<Configuration>.Instance.GetXDocument();
            var configRoot = configDoc.Root;
			if (configRoot != null)
			{
				XElement defaultInterfaceLanguageKeyNode = null;
				// Each pass removes the first match anywhere, and the loop ends when the query
				// finds none. All copies, at any depth, are gone before the fresh one is added.
				do
				{
					defaultInterfaceLanguageKeyNode = configRoot.XPathSelectElement("//DefaultInterfaceLanguage");
					defaultInterfaceLanguageKeyNode?.Remove();
				} while (defaultInterfaceLanguageKeyNode != null);
				var flowNode = configRoot.XPathSelectElement("//Flow");
				if (flowNode == null)
				{
					configRoot.Add(new XElement("Flow"));
					flowNode = configRoot.XPathSelectElement("//Flow");
				}
				flowNode?.Add(new XElement("DefaultInterfaceLanguage", "pl-pl"));
			}
			Singleton<Configuration>.Instance.Save(configDoc);
		}
    }
}
