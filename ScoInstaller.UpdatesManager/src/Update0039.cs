/*
 * Runs for every chain, since there is no chain check. It makes sure ErrorAllowCustomerConfirm
 * under the first Flow includes CannotAddEntry, creating Flow under the root if needed. An
 * existing value is extended with a semicolon separator, a missing element is added with the
 * single value, and the document is saved.
 */
using System.Xml.XPath;
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;
using System.Xml.Linq;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(39)]
    public class Update0039 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
			var config = Configuration.Instance.GetXDocument();
            var root = config.Root;
            if (root != null)
            {
                var flow = root.XPathSelectElement("//Flow");
                if (flow == null)
                {
                    root.Add(new XElement("Flow"));
                    flow = root.XPathSelectElement("//Flow");
                }

                if (flow != null)
                {
                    var errorAllowCustomerConfirm = flow.XPathSelectElement("//ErrorAllowCustomerConfirm");

                    // Examples: "ItemNotFound" becomes "ItemNotFound;CannotAddEntry", and an empty
                    // or whitespace value becomes "CannotAddEntry". A value equal to exactly
                    // "CannotAddEntry" matches neither branch and stays as it is.
                    if (errorAllowCustomerConfirm != null && !errorAllowCustomerConfirm.Value.Equals("CannotAddEntry"))
                        errorAllowCustomerConfirm.SetValue(string.IsNullOrWhiteSpace(errorAllowCustomerConfirm.Value) ? "CannotAddEntry" : errorAllowCustomerConfirm.Value + ";CannotAddEntry");
                    else if (errorAllowCustomerConfirm == null)
                        flow.Add(new XElement("ErrorAllowCustomerConfirm", "CannotAddEntry"));
                }

                Configuration.Instance.Save(config);
            }
        }
    }
}
