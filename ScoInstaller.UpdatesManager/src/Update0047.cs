/*
 * Does nothing: Execute is empty, so update 47 leaves the configuration unchanged.
 */
using ScoInstaller.UpdatesManager.Entities;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(47)]
    public class Update0047 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
        }
    }
}
