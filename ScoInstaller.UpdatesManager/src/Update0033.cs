/*
 * For the AltaRel chain, makes sure ErrorAllowCustomerConfirm lists ItemNotFound. An existing
 * element keeps its semicolon-separated values and gains the entry if it is missing. Otherwise a
 * new element holding just ItemNotFound goes into the first Flow, which is created under the root
 * when absent. The document is saved in both cases.
 */
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;
using System.Xml.Linq;
using System.Xml.XPath;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(33)]
    public class Update0033 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
            if (!context.ChainNameHelper.IsAltaRel)
                return;

            var config = Configuration.Instance.GetXDocument();
            var root = config.Root;
            if (root == null)
                return;

            var element = root.XPathSelectElement("//ErrorAllowCustomerConfirm");
            if (element != null)
            {
                // Contains is a substring test, so any value that already includes the text
                // ItemNotFound is left alone.
                if (string.IsNullOrWhiteSpace(element.Value) || !element.Value.Contains("ItemNotFound"))
                {
                    var separator = string.Empty;
                    // Examples: an empty value becomes "ItemNotFound", and "CannotAddEntry"
                    // becomes "CannotAddEntry;ItemNotFound"; a whitespace-only value gets no
                    // separator.
                    if (!string.IsNullOrWhiteSpace(element.Value))
                        separator = ";";

                    element.Value += $"{separator}ItemNotFound";
                }
            }
            else
            {
                var flow = root.XPathSelectElement("//Flow");
                if (flow == null)
                {
                    flow = XElement.Parse("<Flow></Flow>");
                    root.Add(flow);
                }

                element = XElement.Parse("<ErrorAllowCustomerConfirm>ItemNotFound</ErrorAllowCustomerConfirm>");
                flow.Add(element);
            }

            Configuration.Instance.Save(config);
        }
    }
}
