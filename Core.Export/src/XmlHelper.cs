/*
 * Writes the standard parts of an exchange document. CreateXmlWriter opens a UTF-8 document with a
 * transfer root, callers then write a Header and message bodies, and FlushXml or CloseXml ends
 * that root. The header overloads all lead to the longest one, passing null for the source details
 * they omit.
 */
using System;
using System.Data.SqlTypes;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using Core.Tools;
using Core.Types;

namespace Core.Export
{
	public class XmlHelper
	{
		public static void WriteHeader(XmlWriter xml, string srcGuid, int srcNumber, string srcId, string dstGuid, int dstNumber)
		{
			WriteHeader(xml, srcGuid, srcNumber, srcId, null, null, null, dstGuid, dstNumber);
		}

		public static void WriteHeader(XmlWriter xml, string srcGuid, int srcNumber, string dstGuid, int dstNumber)
		{
			WriteHeader(xml, srcGuid, srcNumber, null, null, null, null, dstGuid, dstNumber);
		}

		public static void WriteHeader(XmlWriter xml, string srcGuid, int srcNumber, string srcId, string srcName, string srcVersion, string srcSiteId, string dstGuid, int dstNumber)
		{
			// The sequence is a fresh value from GUIDTools.NewGUID on every call.
			WriteHeader(xml, srcGuid, srcNumber, srcId, srcName, srcVersion, srcSiteId, dstGuid, dstNumber, GUIDTools.NewGUID());
		}
		public static void WriteHeader(XmlWriter xml, string srcGuid, int srcNumber, string srcId, string srcName, string srcVersion, string srcSiteId, string dstGuid, int dstNumber, string sequence)
		{
			xml.WriteStartElement("Header");
			xml.WriteStartElement("Source");
			// Id, Name and Version are skipped only when null, whereas SiteId is also skipped when
			// empty.
			if (srcId != null)
				xml.WriteElementString("Id", srcId);
			if (srcName != null)
				xml.WriteElementString("Name", srcName);
			if (srcVersion != null)
				xml.WriteElementString("Version", srcVersion);
			xml.WriteElementString("Guid", srcGuid);
			// The invariant culture makes the digits and minus sign independent of the current
			// thread's culture.
			xml.WriteElementString("Number", srcNumber.ToString(CultureInfo.InvariantCulture));
			if (!string.IsNullOrEmpty(srcSiteId))
			{
				xml.WriteElementString("SiteId", srcSiteId);
			}
			xml.WriteEndElement();
			xml.WriteStartElement("Destination");
			xml.WriteElementString("Guid", dstGuid);
			xml.WriteElementString("Number", dstNumber.ToString(CultureInfo.InvariantCulture));
			xml.WriteEndElement();
			xml.WriteStartElement("Date");
			// The date is the local time at the moment of writing, not a value passed in by the
			// caller.
			WriteDateTime(xml, DateTime.Now);
			xml.WriteEndElement();
			xml.WriteElementString("Sequence", sequence);
			xml.WriteElementString("ProtocolVersion", "1");
			xml.WriteEndElement();
		}

		public static void WriteDateTime(XmlWriter xml, DateTime date)
		{
			// Parts are unpadded and carry no milliseconds or time zone, e.g. minute five is
			// written as 5.
			xml.WriteElementString("Year", date.Year.ToString(CultureInfo.InvariantCulture));
			xml.WriteElementString("Month", date.Month.ToString(CultureInfo.InvariantCulture));
			xml.WriteElementString("Day", date.Day.ToString(CultureInfo.InvariantCulture));
			xml.WriteElementString("Hour", date.Hour.ToString(CultureInfo.InvariantCulture));
			xml.WriteElementString("Minute", date.Minute.ToString(CultureInfo.InvariantCulture));
			xml.WriteElementString("Second", date.Second.ToString(CultureInfo.InvariantCulture));
		}

		public static void WriteSqlDateTime(XmlWriter xml, SqlDateTime date)
		{
			// A null value writes nothing, so whatever element the caller opened stays empty.
			if (!date.IsNull)
				WriteDateTime(xml, date.Value);
		}

		public static void WriteNDateTime(XmlWriter xml, NDateTime date)
		{
			if (!date.IsNull)
				WriteDateTime(xml, (DateTime)date);
		}


		public static XmlWriter CreateXmlWriter(Stream stream)
		{
			// The default UTF8Encoding constructor emits no byte order mark; the transfer root is
			// left open for the caller's content.
			XmlTextWriter xml = new XmlTextWriter(stream, new UTF8Encoding());
			xml.Formatting = Formatting.Indented;
			xml.WriteStartDocument();
			xml.WriteStartElement("transfer");
			xml.WriteAttributeString("type", "{9F6EF96E-6804-47A9-BA02-2599205D3AF7}");
			return xml;
		}

		public static void FlushXml(XmlWriter xml)
		{
			// Ends the innermost open element, which is the transfer root once the caller has
			// closed its own elements, so call FlushXml or CloseXml once per writer, not both.
			xml.WriteEndElement();
			xml.Flush();
		}

		public static void CloseXml(XmlWriter xml)
		{
			FlushXml(xml);
			xml.Close();
		}
	}
}
