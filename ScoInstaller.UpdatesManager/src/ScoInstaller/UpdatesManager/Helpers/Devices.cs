/*
 * Holds the shared Devices.xml document in the same way as Configuration. It loads from a root
 * folder or adopts a document, and Save writes to disk only when a path was loaded.
 */
using System.IO;
using System.Xml.Linq;

namespace ScoInstaller.UpdatesManager.Helpers
{
	public class Devices : Singleton<Devices>
	{
		private XDocument xDocument;
		private string path;

		private Devices() {}

		public void Init(string rootPath)
		{
			path = Path.Combine(rootPath, "Devices.xml");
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

		public void Save(XDocument newDocument)
		{
			xDocument = newDocument;
			if (path != null)
			{
				xDocument.Save(path);
			}
		}
	}
}
