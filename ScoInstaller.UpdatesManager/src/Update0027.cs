/*
 * For the Lanmerio and Tormelia chains, sets the LightPattern of the first Mapping whose AppState
 * is PaperEnding to SoftAlarm. If there is no such mapping or LightPattern, the null-conditional
 * call skips the change and the unchanged document is saved.
 */
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;
using System.Xml.XPath;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(27)]
    public class Update0027 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
            // Both flags must be false to skip, so either chain runs the update.
            if (!context.ChainNameHelper.IsLanmerio && !context.ChainNameHelper.IsTormelia)
                return;

            var config = Configuration.Instance.GetXDocument();
            var root = config.Root;
            if (root == null)
                return;

            root.XPathSelectElement("//Mapping[AppState='PaperEnding'][1]/LightPattern")?.SetValue("SoftAlarm");
            Configuration.Instance.Save(config);
        }
    }
}
