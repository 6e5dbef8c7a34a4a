/*
 * Deletes the first BarcodeRegex element found anywhere in the configuration document, then saves
 * the document whether or not one was found.
 */
namespace ScoInstaller.UpdatesManager.Updates
{
	using System.Xml.Linq;
	using System.Xml.XPath;
	using Entities;
	using Helpers;
	/// <summary>
	/// Update: Remove BarcodeRegex tag
	/// </summary>
	[UpdateNumber(80)]
	public class Update0080 : IUpdate
	{
		public void Execute(UpdateContext context)
		{
			var configurationXDoc = Singleton<Configuration>.Instance.GetXDocument();
			var rootElement = configurationXDoc.Root;

			if (rootElement != null)
			{
				// Only the first match in document order is removed.
				rootElement.XPathSelectElement("//BarcodeRegex")?.Remove();
			}

			Singleton<Configuration>.Instance.Save(configurationXDoc);
		}
	}
}
