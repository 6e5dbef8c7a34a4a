/*
 * For the AltaRel chain, collapses the separate Address, Port and Version children of
 * ReceiptService into a single Url element appended to that section, using a default for each
 * missing part.
 */
namespace ScoInstaller.UpdatesManager.Updates
{
	using System.Xml.Linq;
	using System.Xml.XPath;
	using Helpers;
	using Entities;

	/// <summary>
	/// Update Scenario: Modify remote service url format.
	/// </summary>
	[UpdateNumber(83)]
	public class Update0083 : IUpdate
	{
		public void Execute(UpdateContext context)
		{
			if (!context.ChainNameHelper.IsAltaRel)
				return;

			var configurationXDoc = Singleton<Configuration>.Instance.GetXDocument();

			// With no root or no ReceiptService section, the document is saved unchanged.
			var receiptServiceNode = configurationXDoc.Root?.XPathSelectElement("//ReceiptService");

			if (receiptServiceNode != null)
			{
				var addressNode = receiptServiceNode.XPathSelectElement("Address");
				string addressValue = "127.0.0.1";
				if (addressNode != null)
				{
					addressValue = addressNode.Value;
				}

				addressNode?.Remove();

				var portNode = receiptServiceNode.XPathSelectElement("Port");
				string portValue = "3000";
				if (portNode != null)
				{
					portValue = portNode.Value;
				}

				portNode?.Remove();

				var versionNode = receiptServiceNode.XPathSelectElement("Version");
				string versionValue = "1";
				if (versionNode != null)
				{
					versionValue = versionNode.Value;
				}

				versionNode?.Remove();

				string urlValue = $@"http://{addressValue}:{portValue}/receipt-service/extsys/v{versionValue}/sites";

				receiptServiceNode.Add(
					new XElement("Url", urlValue));
			}

			Singleton<Configuration>.Instance.Save(configurationXDoc);
		}
	}
}
