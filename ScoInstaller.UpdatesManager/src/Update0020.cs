/*
 * For the Evletro chain only, appends a ShowScanItemInvitation element with value BeforeFirstItem
 * under the configuration root and saves the document; other chains leave the file untouched.
 */
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;
using System.Xml.Linq;


namespace ScoInstaller.UpdatesManager.Updates
{
	[UpdateNumber(20)]
	class Update0020 : IUpdate
	{
		/// <summary>
		/// Dodaje element ShowScanItemInvitation z wartością BeforeFirstItem
		/// </summary>
		public void Execute(UpdateContext context)
		{
			// Returning before the document is loaded means no save happens at all for other
			// chains.
			if (!context.ChainNameHelper.IsEvletro)
				return;

			var config = Configuration.Instance.GetXDocument();
			config.Root.Add(new XElement("ShowScanItemInvitation", "BeforeFirstItem"));
			Configuration.Instance.Save(config);
		}
		
	}
}
