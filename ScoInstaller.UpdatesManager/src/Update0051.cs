/*
 * Does nothing: Execute is empty, so update 51 leaves the configuration as it was.
 */
using System.Xml.XPath;
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(51)]
    public class Update0051 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
        }
    }
}
