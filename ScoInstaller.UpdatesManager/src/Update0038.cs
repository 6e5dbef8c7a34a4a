/*
 * For the Solvonor chain, sets ShowInvoiceHint to true, adding it under the root if missing, and
 * sets AddTinOnReceipt to false, adding it under the first Flow if missing and creating Flow when
 * absent. The document is then saved. Existing elements are overwritten, so both values are forced
 * whatever the file held before.
 */
using System.Xml.XPath;
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;
using System.Xml.Linq;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(38)]
    public class Update0038 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
            if (!context.ChainNameHelper.IsSolvonor)
                return;

            var config = Configuration.Instance.GetXDocument();
            var root = config.Root;
            if (root != null)
            {
                var showInvoiceHint = root.XPathSelectElement("//ShowInvoiceHint");
                if (showInvoiceHint != null)
                {
                    // SetValue with a bool writes the XML form, so the text becomes "true" rather
                    // than "True"; the XElement constructor below does the same.
                    showInvoiceHint.SetValue(true);
                }
                else
                {
                    root.Add(new XElement("ShowInvoiceHint", true));
                }

                var flow = root.XPathSelectElement("//Flow");
                if (flow == null)
                {
                    root.Add(new XElement("Flow"));
                    flow = root.XPathSelectElement("//Flow");
                }

                if (flow != null)
                {
                    // Because the path starts with '//', a matching element anywhere in the
                    // document is updated in place, and the add branch runs only when none exists
                    // at all.
                    var addTinOnReceipt = flow.XPathSelectElement("//AddTinOnReceipt");

                    if (addTinOnReceipt != null)
                        addTinOnReceipt.SetValue(false);
                    else
                        flow.Add(new XElement("AddTinOnReceipt", false));
                }

                Configuration.Instance.Save(config);
            }
        }
    }
}
