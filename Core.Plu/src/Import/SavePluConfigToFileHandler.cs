/*
 * Captures a savePluConfig element in memory as an indented UTF-8 XML document, using
 * WriteEverytingToXmlHandler for every child. It then parses the document back with
 * PluConfigurationReader, writes it to the configured file and installs it as the default
 * configuration. SetImportContext must run before OnStartNode, since both node callbacks use the
 * context; element-name case is honoured while the handler is active.
 */
using System.IO;
using System.Text;
using System.Xml;
using Core.Import;
using System.Collections;

namespace Core.Plu.Import
{
	public class SavePluConfigToFileHandler : INodeHandler
	{
        private ImportContext _importContext;
        private readonly string saveFilePath;
        private XmlTextWriter xmlWriter;
		private MemoryStream memoryStream;

		public SavePluConfigToFileHandler(string saveFilePath)
		{
			this.saveFilePath = saveFilePath;
		}

		public INodeHandler GetNodeHandler(string nodeName, IDictionary attributes)
		{
			return new WriteEverytingToXmlHandler(xmlWriter, nodeName);
		}

		public void OnStartNode(IDictionary attributes)
		{
			_importContext.IgnoreElementCase = false;
			memoryStream = new MemoryStream();
			xmlWriter = new XmlTextWriter(memoryStream, new UTF8Encoding());
			xmlWriter.Formatting = Formatting.Indented;
			xmlWriter.WriteStartDocument();
			xmlWriter.WriteStartElement("savePluConfig");
		}

		public void OnEndNode(string textValue)
		{
			xmlWriter.WriteEndElement();
			xmlWriter.Flush();
			memoryStream.Position = 0;
			PluConfigurationReader pluReader = new PluConfigurationReader();
			// Parsing happens before the file is opened, so an invalid configuration throws here
			// and neither the file nor the default changes. Passing false keeps the reader from
			// installing the configuration itself.
			PluConfiguration config = pluReader.ReadConfigFromFile(memoryStream,false); // this checks if config file is consistent
			try
			{
				// FileMode.Create overwrites an existing file.
				using (var file = new FileStream(saveFilePath, FileMode.Create))
					memoryStream.WriteTo(file);
				PluConfigurationManager.Instance.SetDefaultConfig(config);
			}
			finally
			{
				memoryStream.Dispose();
				_importContext.IgnoreElementCase = true;
			}
		}

		public bool HasValueSetter(string nodeName)
		{
			return false;
		}

		public void SetValue(string nodeName, string value)
		{
		}

        public void SetImportContext(ImportContext importContext)
        {
            _importContext = importContext;
            importContext.IgnoreElementCase = false;
        }
	}
}
