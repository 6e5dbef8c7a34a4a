/*
 * Sets AllowClosingLineWithReceipt under Flow to IsSolvonor for every chain, overwriting any
 * existing value. The document is saved only when it has a root.
 */
using System.Xml.Linq;
using System.Xml.XPath;
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(57)]
    public class Update0057 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
			var configDoc = Singleton<Configuration>.Instance.GetXDocument();
			var configRoot = configDoc.Root;
			if (configRoot != null)
			{
				var isSolvonor = context.ChainNameHelper.IsSolvonor;
				// Flow is matched only as a direct child of the root, unlike the //Flow lookups
				// elsewhere. A Flow nested deeper is ignored, and a new one is appended.
				var flowNode = configRoot?.XPathSelectElement("Flow");
				if (flowNode == null)
				{
					configRoot.Add(new XElement("Flow"));
					flowNode = configRoot?.XPathSelectElement("Flow");
				}

				if (flowNode != null)
				{
					var flowNodeAllowClosingLineWithReceipt = flowNode.XPathSelectElement("AllowClosingLineWithReceipt");
					if (flowNodeAllowClosingLineWithReceipt != null)
						flowNodeAllowClosingLineWithReceipt.SetValue(isSolvonor);
					else
						flowNode.Add(new XElement("AllowClosingLineWithReceipt", isSolvonor));
				}
				Singleton<Configuration>.Instance.Save(configDoc);
			}
		}
    }
}
