/*
 * Replays a parsed element subtree into an XmlTextWriter. OnStartNode opens the element and writes
 * its attributes. Each child element gets a new handler of the same kind that shares the writer,
 * and OnEndNode writes the text and closes the element. The output nesting follows the order in
 * which start and end calls arrive.
 */
using System.Collections;
using System.Xml;

namespace Core.Import
{
	/// <summary>
	/// Copies an element with its attributes, text and child elements to an XML writer.
	/// </summary>
	public class WriteEverytingToXmlHandler : INodeHandler
	{
		private readonly XmlTextWriter writer;
		private readonly string nodeName;

		public WriteEverytingToXmlHandler(XmlTextWriter writer, string nodeName)
		{
			this.writer = writer;
			this.nodeName = nodeName;
		}

		public INodeHandler GetNodeHandler(string childNodeName, IDictionary attributes)
		{
			return new WriteEverytingToXmlHandler(writer, childNodeName);
		}

		public bool HasValueSetter(string childNodeName)
		{
			// Returning false sends every child through GetNodeHandler, so no child is treated as
			// a bare value, and SetValue does nothing.
			return false;
		}

		public void SetValue(string childNodeName, string value)
		{
		}

		public void SetImportContext(ImportContext importContext)
		{
		}

		public void OnStartNode(IDictionary attributes)
		{
			writer.WriteStartElement(nodeName);
			if (attributes != null)
			{
				foreach (DictionaryEntry attribute in attributes)
					writer.WriteAttributeString((string)attribute.Key, (string)attribute.Value);
			}
		}

		public void OnEndNode(string text)
		{
			// Text arrives only at the end, so it is written after any child elements already
			// written, just before the element closes.
			if (!string.IsNullOrEmpty(text))
				writer.WriteString(text);
			writer.WriteEndElement();
		}
	}
}
