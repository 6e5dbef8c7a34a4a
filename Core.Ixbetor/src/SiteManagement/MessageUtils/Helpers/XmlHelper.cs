/*
 * Provides two XML text utilities. One reparses a document and writes it back indented without its
 * declaration. The other applies an XSLT stylesheet to a source stream and returns the output as a
 * string.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using Core.Types;

namespace Core.Ixbetor.SiteManagement.MessageUtils.Helpers
{
	public class XmlHelper
	{
		public static string NormalizeXmlAndOmitXmlHeader([CanBeNull]string xml)
		{
			string content;

			var xmlDocument = new XmlDocument();
			xmlDocument.XmlResolver = null;
			// DOCTYPE declarations are cut out by regex and the resolver is off, so no external
			// DTD or entity is fetched while loading.
			xmlDocument.LoadXml(Regex.Replace(xml, @"<!DOCTYPE.+?>", string.Empty));

		  using (var memoryStream = new MemoryStream())
      {
		    var settings = new XmlWriterSettings
		              {
		                Indent = true,
		                OmitXmlDeclaration = true
		              }; 

        using (var writer = XmlWriter.Create(memoryStream, settings))
        {
          xmlDocument.Save(writer);
        }

        // The writer is disposed first so its output is flushed, then the stream is rewound before
        // reading.
        memoryStream.Seek(0, SeekOrigin.Begin);
        using (var streamReader = new StreamReader(memoryStream))
        {
          content = streamReader.ReadToEnd();
        }
      }

      return content;
		}

		public static string ExecuteTransformation([NotNull] Stream sourceXml, [NotNull] Stream transformation)
		{
			var xslCompiledTransform = new XslCompiledTransform();
			// Neither stream is disposed here, so the caller keeps ownership of both.
			var xmlReader = XmlReader.Create(transformation);
			xslCompiledTransform.Load(xmlReader);
			var xPathDocument = new XPathDocument(sourceXml);
			string content;

			using (var stringWriter = new StringWriter())
			{
				xslCompiledTransform.Transform(xPathDocument, null, stringWriter);
				content = stringWriter.ToString();
			}
			
			return content;
		}
	}
}
