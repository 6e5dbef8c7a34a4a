/*
 * For every chain, converts the first RemoteManagement section into a Plugin with assembly
 * SelfCheckout.RemoteManagement under Plugins. The Enabled child sets the enabled attribute,
 * defaulting to false, and is removed first so that only the other children are copied. The
 * section itself is then deleted and the document saved.
 */
using System.Xml.Linq;
using System.Xml.XPath;
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;

namespace ScoInstaller.UpdatesManager.Updates
{
	[UpdateNumber(42)]
	public class Update0042 : IUpdate
	{
		public void Execute(UpdateContext context)
		{
			var config = Configuration.Instance.GetXDocument();
			var root = config.Root;
			if (root != null)
			{
				var remoteManagement = root.XPathSelectElement("//RemoteManagement");
				var remoteManagementEnabledNode = remoteManagement?.XPathSelectElement("Enabled");
				if (remoteManagement != null)
				{
					var pluginEnabled = false;
					if (remoteManagementEnabledNode != null)
					{
						pluginEnabled = (bool)remoteManagementEnabledNode;
					}
					remoteManagementEnabledNode?.Remove();

					var plugins = root.XPathSelectElement("//Plugins");
					if (plugins == null)
					{
						plugins = new XElement("Plugins");
						root.Add(plugins);
					}

					// An existing Plugin for this assembly blocks a second one, but the
					// RemoteManagement section is still removed below.
					if (root.XPathSelectElement("//Plugin[@assembly=\"SelfCheckout.RemoteManagement\"]") == null)
					{
						// Children that still have a parent are cloned when added, so the copies
						// survive the removal of RemoteManagement afterwards.
						plugins.Add(new XElement("Plugin"
							, new XAttribute("assembly", "SelfCheckout.RemoteManagement")
							, new XAttribute("enabled", pluginEnabled)
							, remoteManagement.Elements()
						));
					}
				}

				remoteManagement?.Remove();

				Configuration.Instance.Save(config);
			}
		}
	}
}
