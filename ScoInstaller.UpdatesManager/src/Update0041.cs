/*
 * For every chain, moves the first SecurityScaleConfiguration section into a Plugin entry for the
 * SelfCheckout.SecurityScale assembly under Plugins. The section's Enabled child becomes the
 * enabled attribute, false when it is absent, and its remaining children are copied into the
 * Plugin. Plugins is created under the root when missing, and the old section is removed even when
 * a matching Plugin already exists.
 */
using System.Xml.Linq;
using System.Xml.XPath;
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;

namespace ScoInstaller.UpdatesManager.Updates
{
	[UpdateNumber(41)]
	public class Update0041 : IUpdate
	{
		public void Execute(UpdateContext context)
		{
			var config = Configuration.Instance.GetXDocument();
			var root = config.Root;
			if (root != null)
			{
				var securityScaleConfiguration = root.XPathSelectElement("//SecurityScaleConfiguration");
				var securityScaleEnabledNode = securityScaleConfiguration?.XPathSelectElement("Enabled");
				if (securityScaleConfiguration != null)
				{
					var pluginEnabled = false; 
					if (securityScaleEnabledNode != null)
					{
						// The explicit bool conversion throws a FormatException for text that is
						// not an XML boolean such as true, false, 1 or 0.
						pluginEnabled = (bool)securityScaleEnabledNode;
					}
					// Removing Enabled before copying keeps it out of the Plugin's children, since
					// the attribute already carries its value.
					securityScaleEnabledNode?.Remove();

					var plugins = root.XPathSelectElement("//Plugins");
					if (plugins == null)
					{
						plugins = new XElement("Plugins");
						root.Add(plugins);
					}

					if (root.XPathSelectElement("//Plugin[@assembly=\"SelfCheckout.SecurityScale\"]") == null)
					{
						plugins.Add(new XElement("Plugin"
							, new XAttribute("assembly", "SelfCheckout.SecurityScale")
							, new XAttribute("enabled", pluginEnabled)
							, securityScaleConfiguration.Elements()
						));
					}
				}

				securityScaleConfiguration?.Remove();

				Configuration.Instance.Save(config);
			}
		}
	}
}
