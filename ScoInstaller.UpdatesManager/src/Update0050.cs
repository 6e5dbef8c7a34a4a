/*
 * For IsSolvonor only, forces AttendantLoginUsingIdAllowed to true. The first such element
 * anywhere is overwritten, or a new one is appended to the root, and the document is saved.
 */
using System.Xml.Linq;
using System.Xml.XPath;
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;

namespace ScoInstaller.UpdatesManager.Updates
{
	[UpdateNumber(50)]
    public class Update0050 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
			if (!context.ChainNameHelper.IsSolvonor) return;
			var configDoc = Singleton<Configuration>.Instance.GetXDocument();
            var configRoot = configDoc.Root;
			if (configRoot != null)
			{
				var attendantLoginImplementationNode = configRoot.XPathSelectElement("//AttendantLoginUsingIdAllowed");
				if (attendantLoginImplementationNode != null)
					attendantLoginImplementationNode.SetValue("true");
				else
					configRoot.Add(new XElement("AttendantLoginUsingIdAllowed", true));
			}
			Singleton<Configuration>.Instance.Save(configDoc);
		}
    }
}
