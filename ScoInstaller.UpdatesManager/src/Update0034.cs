/*
 * For the AltaRel chain, sets Flow/CustomerVoidTransactionConfirm to Customer and overwrites any
 * existing value. When the element is missing it is appended to the first Flow, and a Flow is
 * created under the root if none exists. The document is saved afterwards.
 */
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;
using System.Xml.Linq;
using System.Xml.XPath;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(34)]
    public class Update0034 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
            if (!context.ChainNameHelper.IsAltaRel)
                return;

            var config = Configuration.Instance.GetXDocument();
            var root = config.Root;

            // Null-conditional access lets a document without a root reach the save instead of
            // throwing here.
            var element = root?.XPathSelectElement("//Flow/CustomerVoidTransactionConfirm");
            if (element != null)
            {
                element.Value = $"Customer";
            }
            else
            {
                var flow = root?.XPathSelectElement("//Flow");
                if (flow == null)
                {
                    flow = XElement.Parse("<Flow></Flow>");
                    root?.Add(flow);
                }

                element = XElement.Parse($"<CustomerVoidTransactionConfirm>Customer</CustomerVoidTransactionConfirm>");
                flow.Add(element);
            }

            Configuration.Instance.Save(config);
        }
    }
}
