/*
 * For the IsSolvonor chain, sets PaidBags/PaidBagBarcode to a fixed barcode and appends the same
 * barcode to the semicolon-separated BagBarcodes list.
 */
using ScoInstaller.UpdatesManager.Entities;
using System.Xml.XPath;
using ScoInstaller.UpdatesManager.Helpers;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(5)]
    public class Update0005 : IUpdate
    {
        public void Execute(UpdateContext context)
        {
            if (context.ChainNameHelper.IsSolvonor)
            {
                var doc = Singleton<Configuration>.Instance.GetXDocument();
                var paidBags = doc.XPathSelectElement("//PaidBags");
                paidBags.XPathSelectElement("PaidBagBarcode").SetValue("2000000018546");
                var bagBarcodes = paidBags.XPathSelectElement("BagBarcodes");
                // An empty list becomes a leading semicolon followed by the barcode.
                bagBarcodes.SetValue(bagBarcodes.Value + ";2000000018546");

                Singleton<Configuration>.Instance.Save(doc);
            }
        }
    }
}
