/*
 * For the Tormelia chain, runs Update0029 and then Update0030 again; their existence checks add
 * only the entries that are still missing.
 */
using ScoInstaller.UpdatesManager.Entities;

namespace ScoInstaller.UpdatesManager.Updates
{
	[UpdateNumber(32)]
	public class Update0032 : IUpdate
	{
		public void Execute(UpdateContext context)
		{
			if (!context.ChainNameHelper.IsTormelia)
				return;

			new Update0029().Execute(context);
			new Update0030().Execute(context);
		}
	}
}
