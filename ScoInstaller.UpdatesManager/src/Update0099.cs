/*
 * For the chain selected by context.ChainNameHelper.IsBraleTia, adds
 * EmbeddedWeightItemWeighingEqualityAcceptableDistance with 20 to the CheckItem behavior of the
 * UniversalController security-scale plugin. It does nothing when that behavior is missing or
 * already holds the setting, and the document is still saved.
 */
using System.Xml.XPath;
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;
using System.Xml.Linq;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(99)]
    public class Update0099 : IUpdate
    {
        /// <summary>
        /// The leading "//" finds Plugins at any depth, and the first match is used.
        /// </summary>
        private const string CheckItemNodePath =
            "//Plugins/Plugin[@assembly=\"SelfCheckout.SecurityScale.UniversalController\"]/Behaviors/CheckItem";

        public void Execute(UpdateContext context)
        {
            if (!context.ChainNameHelper.IsBraleTia)
            {
                return;
            }

            var config = Configuration.Instance.GetXDocument();
            var root = config.Root;
            var checkItemBehavior = root?.XPathSelectElement(CheckItemNodePath);

            if (checkItemBehavior != null &&
                checkItemBehavior.Element("EmbeddedWeightItemWeighingEqualityAcceptableDistance") == null)
            {
                // The int 20 is stored as the text "20".
                checkItemBehavior.Add(new XElement("EmbeddedWeightItemWeighingEqualityAcceptableDistance", 20));
            }

            Configuration.Instance.Save(config);
        }
    }
}
