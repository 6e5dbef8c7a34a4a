using System.Collections.Generic;
using System.Xml.Linq;
using Core.Ixbetor.Providers;

namespace Core.Ixbetor.Entities
{
	public class SiteData
	{
		public string SiteId { get; set; }

		public string InstallationGuid { get; set; }
	}

	public class ManifestList
	{
		public List<string> Manifests { get; set; }
	}

	/// <summary>
	/// The installation result of one manifest on one device, as the server takes it.
	/// </summary>
	public class InstallationStatus
	{
		public string deviceGuid { get; set; }

		public string manifestId { get; set; }

		public string status { get; set; }

		public string detailMessage { get; set; }
	}

	/// <summary>
	/// An installation manifest: its XML, whose root carries the id, and the content of the files
	/// it names, fetched from the server on request.
	/// </summary>
	public class IxbetorManifest
	{
		private readonly IIxbetorManifestFileContentProvider fileContentProvider;

		public IxbetorManifest(XDocument document, IIxbetorManifestFileContentProvider fileContentProvider)
		{
			Document = document;
			this.fileContentProvider = fileContentProvider;
		}

		public XDocument Document { get; private set; }

		public string Id
		{
			get { return (string)Document.Root.Attribute("id"); }
		}

		public byte[] GetFileContent(string fileId)
		{
			return fileContentProvider.GetFileContent(fileId);
		}
	}
}
