/*
 * For the AltaRel chain, removes the CannotLoadDocument entry from the semicolon-separated
 * ScoMessageAllowCustomerConfirm value and saves. If Flow or that element is absent, the
 * null-conditional chain skips the edit and the document is saved as it was loaded.
 */
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;
using System.Xml.XPath;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(40)]
    public class Update0040 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
            if(!context.ChainNameHelper.IsAltaRel)
                return;

            var config = Configuration.Instance.GetXDocument();
            var root = config.Root;

            if (root != null)
            {
                var flow = root.XPathSelectElement("//Flow");

                var customerErrorMessage = flow?.XPathSelectElement("//ScoMessageAllowCustomerConfirm");

                // Example: "A;CannotLoadDocument;B" becomes "A;;B" after the first Replace, then
                // "A;B" after the second.
                customerErrorMessage?.SetValue
                (customerErrorMessage.Value?
                    .Replace("CannotLoadDocument", "")
                    .Replace(";;", ";"));

                Configuration.Instance.Save(config);
            }
        }
    }
}
