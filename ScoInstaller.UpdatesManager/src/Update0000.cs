/*
 * Update number 0 has an empty body, so running it only records 0 as executed.
 */
using ScoInstaller.UpdatesManager.Entities;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(0)]
    public class Update0000 : IUpdate
    {
        public void Execute(UpdateContext context)
        { }
    }
}
