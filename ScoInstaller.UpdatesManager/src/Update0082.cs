/*
 * For the Ixlavan chain, replaces the whole ExternalCommands section with two fixed Windows
 * shutdown commands that force a reboot or a power-off after a 3-second delay.
 */
namespace ScoInstaller.UpdatesManager.Updates
{
	using System.Xml.Linq;
	using System.Xml.XPath;
	using Entities;
	using Helpers;

	/// <summary>
	/// Update Scenario: Added or overridden some ExternalCommands for Self Checkout Service
	/// </summary>
	[UpdateNumber(82)]
	public class Update0082 : IUpdate
	{
		public void Execute(UpdateContext context)
		{
			if (!context.ChainNameHelper.IsIxlavan)
				return;

			XDocument doc = Singleton<Configuration>.Instance.GetXDocument();

			XElement root = doc.Root;

			if (root != null)
			{
				XElement externalCommandsNode = root.XPathSelectElement("//ExternalCommands");
				// Commands previously configured under this section are discarded, not merged with
				// the new ones.
				externalCommandsNode?.Remove();

				root.Add(
					new XElement("ExternalCommands",
						new XElement("RebootWorkstation", "shutdown /f /r /t 3"),
						new XElement("ShutdownWorkstation", "shutdown /f /s /t 3")
					)
				);
			}

			Singleton<Configuration>.Instance.Save(doc);
		}
	}
}
