/*
 * Holds the process-wide Config.xml document for update steps. Init either loads it from a root
 * folder or adopts a given document. The XDocument or XmlDocument getters read it, and Save
 * replaces it and writes it back.
 */
using System.IO;
using System.Xml;
using System.Xml.Linq;

namespace ScoInstaller.UpdatesManager.Helpers
{
	public class Configuration : Singleton<Configuration>
	{
		private XDocument xDocument;
		private string path;
		private Configuration() {}

		public void Init(string rootPath)
		{
			path = Path.Combine(rootPath, "Config.xml");
			xDocument = XDocument.Load(path);
		}

		public void Init(XDocument xDocument)
		{
			this.xDocument = xDocument;
		}

		public XDocument GetXDocument()
		{
			return xDocument;
		}

		public XmlDocument GetXmlDocument()
		{
			return xDocument.ToXmlDocument();
		}

		public void Save(XDocument newDocument)
		{
			xDocument = newDocument;
			// The path stays null after Init(XDocument), so the saved document then lives only in
			// memory.
			if (path != null)
			{
				xDocument.Save(path);
			}
		}

		public void Save(XmlDocument newDocument)
		{
			// The DOM document is converted back to LINQ to XML, so later getters see the new
			// content.
			xDocument = newDocument.ToXDocument();
			if (path != null)
			{
				xDocument.Save(path);
			}
		}
	}
}
