/*
 * Checks writing an exchange document: a header with source, destination and sequence, then a sale
 * serialised twice. The recursive serializer writes the sale with its nested line, and the
 * selective one writes it with the named property left out. The result is parsed back with LINQ to
 * XML to check the elements.
 */
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Core.Export;
using Xunit;

// One test class at a time: Mono 6.8 now and then crashed (SIGSEGV in its class loader) while the serializer's
// emitted assembly was made and saved and the other classes' tests loaded types on other threads.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Core.Data.Tests
{
    /// <summary>
    /// Nested type holding an int, a string and an enum, to show how each is written.
    /// </summary>
    public class ExportedLine
    {
        public int Quantity { get; set; }
        public string Name { get; set; }
        public System.DayOfWeek Day { get; set; }
    }

    public class ExportedSale
    {
        public int Number { get; set; }
        public ExportedLine Line { get; set; }
    }

    public class ExportTests
    {
        [Fact]
        public void ExchangeDocumentHoldsTheHeaderAndTheSerializedObjects()
        {
            var stream = new MemoryStream();
            var sale = new ExportedSale { Number = 5, Line = new ExportedLine { Quantity = 2, Name = "Milk", Day = System.DayOfWeek.Friday } };
            XmlWriter xml = XmlHelper.CreateXmlWriter(stream);
            // Of these header fields only Sequence and the source Id are read back below.
            XmlHelper.WriteHeader(xml, "SRC", 7, "SHOP", null, null, null, "DST", 1, "seq-1");
            xml.WriteStartElement("Full");
            // The serializers take an XmlTextWriter, so the writer from CreateXmlWriter must be
            // one.
            Serializer.RecursiveSerializer.Serialize(sale, (XmlTextWriter)xml);
            xml.WriteEndElement();
            xml.WriteStartElement("Flat");
            Serializer.SelectiveSerializer.Serialize(sale, (XmlTextWriter)xml, "Line");
            xml.WriteEndElement();
            XmlHelper.FlushXml(xml);

            // A leading byte order mark decodes to U+FEFF, which is trimmed before the string is
            // parsed.
            XElement transfer = XDocument.Parse(System.Text.Encoding.UTF8.GetString(stream.ToArray()).TrimStart('\uFEFF')).Root;
            Assert.Equal("seq-1", (string)transfer.Element("Header").Element("Sequence"));
            Assert.Equal("SHOP", (string)transfer.Element("Header").Element("Source").Element("Id"));
            Assert.Equal("Milk", (string)transfer.Element("Full").Element("Line").Element("Name"));
            // Enum values are written by name.
            Assert.Equal("Friday", (string)transfer.Element("Full").Element("Line").Element("Day"));
            // Only Number is left: Line is excluded by name.
            Assert.Equal(new[] { "Number" }, transfer.Element("Flat").Elements().Select(e => e.Name.LocalName));
        }
    }
}
