/*
 * Adds two root-level flags, AllowNonBlockingSummonAttendant and
 * ShowDiscountDetailsOnCustomerReceipt. Each is set to ChainNameHelper.IsSolvonor and added only
 * when no element of that name exists anywhere, then the document is saved.
 */
using System.Xml.Linq;
using System.Xml.XPath;
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(55)]
    public class Update0055 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
			var isSolvonor = context.ChainNameHelper.IsSolvonor;
			var showDiscountDetails = context.ChainNameHelper.IsSolvonor;
			var configDoc = Singleton<Configuration>.Instance.GetXDocument();
			var configRoot = configDoc.Root;
			if (configRoot != null)
			{
				var allowNonBlockingSummonAttendantKeyXml = configRoot?.XPathSelectElement("//AllowNonBlockingSummonAttendant");
				// Existing settings are never overwritten, so a false already present under
				// IsSolvonor stays false. Each flag is checked independently of the other.
				if (allowNonBlockingSummonAttendantKeyXml == null)
					configRoot.Add(new XElement("AllowNonBlockingSummonAttendant", isSolvonor));
				var showDiscountDetailsOnCustomerReceiptXml = configRoot?.XPathSelectElement("//ShowDiscountDetailsOnCustomerReceipt");
				if (showDiscountDetailsOnCustomerReceiptXml == null)
					configRoot.Add(new XElement("ShowDiscountDetailsOnCustomerReceipt", showDiscountDetails));
			}
			Singleton<Configuration>.Instance.Save(configDoc);
		}
    }
}
