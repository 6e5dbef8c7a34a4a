/*
 * For the Evletro chain, sets the DefaultInterfaceLanguage child of the first Flow element to
 * pl-pl and adds that child when it is missing. A configuration with no Flow gets neither change,
 * because both paths go through the null-conditional flow, yet the document is still saved
 * whenever it has a root.
 */
using System.Xml.Linq;
using System.Xml.XPath;
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(31)]
    public class Update0031 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
            if (!context.ChainNameHelper.IsEvletro)
                return;

            var config = Configuration.Instance.GetXDocument();
            var root = config.Root;
            if (root != null)
            {
                var flow = root.XPathSelectElement("//Flow");
                // The relative path looks only at direct children of Flow, unlike the '//' queries
                // used elsewhere.
                var defaultLanguagePl = flow?.XPathSelectElement("DefaultInterfaceLanguage");
                if (defaultLanguagePl != null)
                {
                    defaultLanguagePl.SetValue("pl-pl");
                }
                else
                {
                    var element = XElement.Parse("<DefaultInterfaceLanguage>pl-pl</DefaultInterfaceLanguage>");
                    flow?.Add(element);
                }
                Configuration.Instance.Save(config);
            }
        }
    }
}
