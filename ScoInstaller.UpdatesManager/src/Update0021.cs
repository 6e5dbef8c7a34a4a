/*
 * For the Solvonor chain only, loads the configuration document, appends UserTrainingAppPath with
 * a fixed executable path under the root, and writes the document back through the same
 * Configuration singleton.
 */
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;
using System.Xml.Linq;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(21)]
    class Update0021 : IUpdate
    {
        /// <summary>
        /// Dodaje element UserTrainingAppPath z wartością C:\Users\Solvonor\Desktop\Szkolenie_KSO.exe
        /// </summary>
        public void Execute(UpdateContext context)
        {
            if (!context.ChainNameHelper.IsSolvonor)
                return;

            var config = Configuration.Instance.GetXDocument();
            // The verbatim @ string keeps the backslashes literal, so the path needs no escaping.
            config.Root.Add(new XElement("UserTrainingAppPath", @"C:\Users\Solvonor\Desktop\Szkolenie_KSO.exe"));
            Configuration.Instance.Save(config);
        }
    }
}
