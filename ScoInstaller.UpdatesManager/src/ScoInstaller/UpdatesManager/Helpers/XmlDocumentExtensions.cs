/*
 * Converts between LINQ to XML and DOM documents by streaming one through a reader into the other,
 * so Configuration can hand out and accept either form.
 */
using System.Xml;
using System.Xml.Linq;

namespace ScoInstaller.UpdatesManager.Helpers
{
	internal static class XmlDocumentExtensions
	{
		public static XmlDocument ToXmlDocument(this XDocument xDocument)
		{
			var xmlDocument = new XmlDocument();

			using (var xmlReader = xDocument.CreateReader())
			{
				xmlDocument.Load(xmlReader);
			}

			return xmlDocument;
		}

		public static XDocument ToXDocument(this XmlDocument xmlDocument)
		{
			using (var nodeReader = new XmlNodeReader(xmlDocument))
			{
				// Skips nodes before the root element, so they are not copied into the result.
				nodeReader.MoveToContent();
				return XDocument.Load(nodeReader);
			}
		}
	}
}
