/*
 * Reruns the AddTinOnReceipt-to-HideCommands migration of Update0043. Once that element is gone,
 * it only re-saves the configuration.
 */
using System.Xml.XPath;
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;

namespace ScoInstaller.UpdatesManager.Updates
{
	[UpdateNumber(52)]
    public class Update0052 : IUpdate
    {
        public void Execute(UpdateContext context)
		{
			var update0043 = new Update0043();
			update0043.Execute(context);
		}
    }
}
