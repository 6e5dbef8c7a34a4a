/*
 * Migrates the Flow option AddTinOnReceipt into its inverse, HideCommands, then deletes
 * AddTinOnReceipt. The document is saved back through the Configuration singleton whether or not
 * anything changed.
 */
using System.Xml.Linq;
using System.Xml.XPath;
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(43)]
    public class Update0043 : IUpdate
    {
        public void Execute(UpdateContext context)
		{
			var configDoc = Singleton<Configuration>.Instance.GetXDocument();
			var flowXml = configDoc.Root?.XPathSelectElement("//Flow");
			var addTinOnReceiptXml = flowXml?.XPathSelectElement("AddTinOnReceipt");
			var hideCommandsXml = flowXml?.XPathSelectElement("HideCommands");
			if (addTinOnReceiptXml != null)
			{
				bool hideCommandsVal;
				// An existing HideCommands wins, and a value that is blank or not a boolean is
				// dropped without a replacement. Example: "True" lowercases to "true", parses, and
				// yields HideCommands false.
				if (hideCommandsXml == null
					&& !string.IsNullOrWhiteSpace(addTinOnReceiptXml.Value)
					&& bool.TryParse(addTinOnReceiptXml.Value.ToLower(), out hideCommandsVal))
					flowXml.Add(new XElement("HideCommands", !hideCommandsVal));
				addTinOnReceiptXml.Remove();
			}
			Singleton<Configuration>.Instance.Save(configDoc);
		}
    }
}
