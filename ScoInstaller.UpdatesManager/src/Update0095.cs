/*
 * For the chain selected by context.ChainNameHelper.IsLanmerio, replaces the content of
 * Flow/ReceiptPositionTypesRequiringConfirmation with seven XML comments, one per position type,
 * leaving no active entries. It also adds RemindLoyaltyCard set to true under the root when no
 * such element exists at any depth. Other chains, and a document without a root, return without
 * saving.
 */
using System.Xml.XPath;
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;
using System.Xml.Linq;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(95)]
    public class Update0095: IUpdate
    {
        public void Execute(UpdateContext context)
        {
            if (!context.ChainNameHelper.IsLanmerio)
            {
                return;
            }

            var config = Configuration.Instance.GetXDocument();
            var rootConfigNode = config.Root;

            if (rootConfigNode == null)
            {
                return;
            }

            var flowConfig = rootConfigNode.XPathSelectElement("//Flow");
            var receiptPositionTypesRequiringConfirmationConfigNode =
                flowConfig?.XPathSelectElement("ReceiptPositionTypesRequiringConfirmation");
            if (receiptPositionTypesRequiringConfirmationConfigNode != null)
            {
                // SetValue with an empty string removes all existing child nodes and text, so the
                // comments below become the only content.
                receiptPositionTypesRequiringConfirmationConfigNode.SetValue("");
                receiptPositionTypesRequiringConfirmationConfigNode.Add(
                    new XComment("Fiscal;,"),
                    new XComment("NonFiscal;,"),
                    new XComment("Ticket;{0F77BE6A-267C-43F4-B7F8-24B0B066EE18},"),
                    new XComment("LoyaltyCard;{FE99A61A-2EB5-433D-A5C2-DE3E67522092},"),
                    new XComment("LoyaltyPayment;,"),
                    new XComment("Bill;,"),
                    new XComment("DutyFreeInfo;,"));
            }

            #region RemindLoyaltyCard

            var remindLoyaltyCardConfigNode = rootConfigNode.XPathSelectElement("//RemindLoyaltyCard");
            if (remindLoyaltyCardConfigNode == null)
            {
                // XElement writes the bool as "true". An existing RemindLoyaltyCard keeps its
                // value.
                rootConfigNode.Add(new XElement("RemindLoyaltyCard", true));
            }

            #endregion

            Configuration.Instance.Save(config);
        }
    }
}
