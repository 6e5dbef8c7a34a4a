/*
 * For the Tormelia chain, works on the Devices document rather than Configuration. When no
 * TimeoutToCheckForNonWeighted exists anywhere, it appends one with value 1000 to the first Device
 * that provides SecurityScales and saves. If such an element already exists, nothing is written;
 * if no matching Device exists, the file is saved unchanged.
 */
using System.Xml.Linq;
using System.Xml.XPath;
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(30)]
    public class Update0030 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
            if (!context.ChainNameHelper.IsTormelia)
                return;

            var config = Devices.Instance.GetXDocument();
            var root = config.Root;
            if (root == null)
                return;

            if (root.XPathSelectElement("//TimeoutToCheckForNonWeighted") == null)
            {
                var checkItem = root.XPathSelectElement("//Device[Provides='SecurityScales'][1]");

                var element = XElement.Parse("<TimeoutToCheckForNonWeighted>1000</TimeoutToCheckForNonWeighted>");
                if (checkItem != null)
                    checkItem.Add(element);
                Devices.Instance.Save(config);
            }
        }
    }
}
