/*
 * For the chain selected by context.ChainNameHelper.IsIxlavan, clears
 * IxlavanConfiguration/DonateUkraineEan under the root to empty text, creating either element when
 * missing. On a document where Update0097 wrote "83114", that value is replaced. Other chains, and
 * a document without a root, return without saving.
 */
using System.Xml.XPath;
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;
using System.Xml.Linq;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(98)]
    public class Update0098 : IUpdate
	{
		public void Execute(UpdateContext context)
		{
            if (!context.ChainNameHelper.IsIxlavan)
            {
                return;
            }

            var config = Configuration.Instance.GetXDocument();
            var rootConfigNode = config.Root;

            if (rootConfigNode == null)
            {
                return;
            }

            // Only a direct child of the root matches; a missing one is appended and then found
            // again.
            var ixlavanConfig = rootConfigNode.XPathSelectElement("IxlavanConfiguration");
            if (ixlavanConfig == null)
            {
                rootConfigNode.Add(new XElement("IxlavanConfiguration"));
                ixlavanConfig = rootConfigNode.XPathSelectElement("IxlavanConfiguration");
            }

            var donateUkraineEanNode = ixlavanConfig?.XPathSelectElement("DonateUkraineEan");
            if (donateUkraineEanNode == null)
            {
                ixlavanConfig?.Add(new XElement("DonateUkraineEan"));
                donateUkraineEanNode = ixlavanConfig?.XPathSelectElement("DonateUkraineEan");
            }
            // SetValue with an empty string leaves the element present but with no content.
            donateUkraineEanNode?.SetValue("");

            Configuration.Instance.Save(config);
		}
	}
}
