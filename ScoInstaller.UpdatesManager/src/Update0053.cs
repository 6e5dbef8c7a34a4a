/*
 * For IsRalvoTra only, appends WeightScaleIntervalMs with 2000 to the root when no element of that
 * name exists anywhere, then saves.
 */
using System.Xml.Linq;
using System.Xml.XPath;
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(53)]
    public class Update0053 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
			if (!context.ChainNameHelper.IsRalvoTra) return;
			var configDoc = Singleton<Configuration>.Instance.GetXDocument();
			var configRoot = configDoc.Root;
			if (configRoot != null)
			{
				var weightScaleIntervalMs = configRoot?.XPathSelectElement("//WeightScaleIntervalMs");
				// An existing value, wherever it sits, is kept as is; only a missing setting gets
				// the default.
				if (weightScaleIntervalMs == null)
					configRoot.Add(new XElement("WeightScaleIntervalMs", 2000));
			}
			Singleton<Configuration>.Instance.Save(configDoc);
		}
    }
}
