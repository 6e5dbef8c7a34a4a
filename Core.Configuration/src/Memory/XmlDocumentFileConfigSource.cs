/*
 * An XML configuration file read into memory. Root is the document element; ModifyConfig patches
 * the in-memory document, never the file.
 */
using System.Xml;

namespace Core.Configuration.Memory
{
    public class XmlDocumentFileConfigSource
    {
        /// <param name="path">the file, relative to the current directory</param>
        public XmlDocumentFileConfigSource(string path)
        {
            Document = new XmlDocument();
            Document.Load(path);
        }

        internal XmlDocument Document { get; set; }

        public Node Root => new XmlValueNode(Document.DocumentElement);
    }
}
