/*
 * Writes simple elements of the fiscal XML documents. Sums are written with an invariant point,
 * e.g. 12.5 as "12.50"; the NN variants write nothing for a null value.
 */
using System;
using System.Globalization;
using System.Xml;

namespace CashRegister.Core
{
    internal static class XmlWriterExtension
    {
        public static void WriteElement(this XmlWriter wr, string name, string value)
        {
            wr.WriteElementString(name, value);
        }

        public static void WriteElement(this XmlWriter wr, string name, long value)
        {
            // The invariant culture fixes the digits and the minus sign whatever the thread's
            // culture is.
            wr.WriteElementString(name, value.ToString(CultureInfo.InvariantCulture));
        }

        public static void WriteElement(this XmlWriter wr, string name, Guid value)
        {
            // Guid.ToString() writes the hyphenated 8-4-4-4-12 hex digit form.
            wr.WriteElementString(name, value.ToString());
        }

        public static void WriteElementNN(this XmlWriter wr, string name, string value)
        {
            // Nothing is written for null, but an empty string still writes an empty element.
            if (value != null) wr.WriteElement(name, value);
        }

        public static void WriteElementNN(this XmlWriter wr, string name, long? value)
        {
            if (value.HasValue) wr.WriteElement(name, value.Value);
        }

        public static void WriteElementD2(this XmlWriter wr, string name, decimal value)
        {
            // The "0.00" format always gives two places: 12.5 becomes "12.50", 3.14159 becomes
            // "3.14", and 0 becomes "0.00".
            wr.WriteElementString(name, value.ToString("0.00", CultureInfo.InvariantCulture));
        }

        public static void WriteElementD2(this XmlWriter wr, string name, decimal? value)
        {
            // Unlike WriteElementD2NN, a null here is written as "0.00" instead of being left out.
            wr.WriteElementD2(name, value ?? 0m);
        }

        public static void WriteElementD2NN(this XmlWriter wr, string name, decimal? value)
        {
            if (value.HasValue) wr.WriteElementD2(name, value.Value);
        }

        public static void WriteElementD3NN(this XmlWriter wr, string name, decimal? value)
        {
            // Three places, e.g. 1.5 as "1.500", and nothing is written for null.
            if (value.HasValue) wr.WriteElementString(name, value.Value.ToString("0.000", CultureInfo.InvariantCulture));
        }
    }
}
