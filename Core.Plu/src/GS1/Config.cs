/*
 * Builds the GS1 lookup table that Parser reads. The private constructor fills one ConfigData in
 * three steps: plain fixed-length prefixes, known application identifiers with their length rules
 * and CodeContext setters, and cross-field validators. Instance returns the object held by
 * Singleton<Config>, and Parser takes ConfigData from that object.
 */
using System;
using Core.Plu.GS1.Configuration;
using Core.Types;

namespace Core.Plu.GS1
{
    /// <summary>
    /// Holds the single table of GS1 application identifiers, fixed-length prefixes and cross-field
    /// validators.
    /// </summary>
    internal class Config
    {
        /// <summary>
        /// Group separator, character 29, which ends a variable-length field.
        /// </summary>
        public static readonly char SplitChar = '\u001D';

        /// <summary>
        /// The table Parser reads. It is filled only by the constructor, directly and through
        /// Validate.
        /// </summary>
        private readonly ConfigData configData;

        /// <summary>
        /// Private, so no other class can write new Config(); callers reach the object through
        /// Instance.
        /// </summary>
        private Config()
        {
            // In the chain below, a longer identifier sharing digits with a prefix still wins,
            // because Parser tries known identifiers at every length before any prefix. For
            // example, "3101234567" matches identifier "310", while "3170000000" falls back to
            // prefix "31" and gives a section of 2+8=10. Under "393", v "2985150" passes
            // "2"+"150"="2150" to ParseDecimal2, and any value without "985" in characters 1 to 3
            // sets Value to null.
            configData = new ConfigData();

            // Plain prefixes only skip a fixed number of characters without storing anything;
            // known identifiers are always looked up before them.
            new RootRegisterer(configData)
                .PrefixFixedLength("00", 18)
                .PrefixFixedLength("03", 14)
                .PrefixFixedLength("04", 16)
                .PrefixFixedLength("14", 6)
                .PrefixFixedLength("16", 6)
                .PrefixFixedLength("18", 6)
                .PrefixFixedLength("19", 6)
                .PrefixFixedLength("31", 8)
                .PrefixFixedLength("32", 8)
                .PrefixFixedLength("33", 8)
                .PrefixFixedLength("34", 8)
                .PrefixFixedLength("35", 8)
                .PrefixFixedLength("36", 8)
                .PrefixFixedLength("41", 14)
                .AiFixedLenght("01", 14, "GTIN").Parse((v, ctx) => ctx.Gtin = v)
                .AiFixedLenght("02", 14, "GTIN of Contained Items")
                .Ai("10", "Batch number").MinLength(1).MaxLength(20).Parse((v, ctx) => ctx.BatchNumber = v)
                .AiFixedLenght("11", 6, "Production Date").Parse((v, ctx) => ctx.ProductionDate = DateParseHelper.Parse(v))
                .AiFixedLenght("12", 6, "Payment Date")
                .AiFixedLenght("13", 6, "Packaging Date").Parse((v, ctx) => ctx.PackagingDate = DateParseHelper.Parse(v))
                .AiFixedLenght("15", 6, "Best Before Date").Parse((v, ctx) => ctx.BestBeforeDate = DateParseHelper.Parse(v))
                .AiFixedLenght("17", 6, "Expiration Date").Parse((v, ctx) => ctx.ExpiryDate = DateParseHelper.Parse(v))
                .AiFixedLenght("20", 2, "Variant").Parse((v, ctx) => ctx.Variant = v)
                .Ai("21", "Serial number").MinLength(1).MaxLength(20).Parse((v, ctx) => ctx.SerialNumber = v)
                .Ai("30", "Count of items").MinLength(1).MaxLength(8).Parse((v, ctx) => ctx.Count = int.Parse(v))
                .AiFixedLenght("310", 7, "Net Weight").Parse((v, ctx) => ctx.NetWeight = DecimalParseHelper.ParseDecimal(v))
                .AiFixedLenght("311", 7, "Length 1st dim").Parse((v, ctx) => ctx.Length = DecimalParseHelper.ParseDecimal(v))
                .AiFixedLenght("314", 7, "Area").Parse((v, ctx) => ctx.Area = DecimalParseHelper.ParseDecimal(v))
                .AiFixedLenght("315", 7, "Net Volume Liters").Parse((v, ctx) => ctx.NetVolumeLiters = DecimalParseHelper.ParseDecimal(v))
                .AiFixedLenght("316", 7, "Net Volume Cubic Meters").Parse((v, ctx) => ctx.NetVolumeCubicMeters = DecimalParseHelper.ParseDecimal(v))
                .Ai("392", "Amount Local Curency VMTI").MinLength(2).MaxLength(16).Parse((v, ctx) => ctx.Value = DecimalParseHelper.ParseDecimal2(v))
                .Ai("393", "Amount ISO VMTI").MinLength(5).MaxLength(19).Parse((v, ctx) => ctx.Value = v.Substring(1, 3) == "985" ? DecimalParseHelper.ParseDecimal2(v[0] + v.Substring(4)) : (Decimal2?)null);


            // A GTIN starting with '9' must have a quantity.
            Validate(ctx => string.IsNullOrEmpty(ctx.Gtin) || ctx.Gtin[0] != '9' || ctx.Quantity.HasValue);
            // Any of the dates needs a GTIN.
            Validate(ctx => (ctx.ExpiryDate == null && ctx.PackagingDate == null && ctx.BestBeforeDate == null && ctx.ProductionDate == null) || !string.IsNullOrEmpty(ctx.Gtin));
            // A quantity is only allowed with a GTIN starting with '9'.
            Validate(ctx => !ctx.Quantity.HasValue || ((!string.IsNullOrEmpty(ctx.Gtin)) && ctx.Gtin[0] == '9'));
        }

        /// <summary>
        /// The object Singleton&lt;Config&gt; keeps; Parser reads its ConfigData when a Parser is
        /// created.
        /// </summary>
        public static Config Instance
        {
            get { return Singleton<Config>.Instance; }
        }

        /// <summary>
        /// Exposes the filled table, including registered prefixes, identifier handlers and
        /// validators.
        /// </summary>
        public ConfigData ConfigData
        {
            get { return configData; }
        }

        /// <summary>
        /// Registers a predicate on the parsed CodeContext. Parser passes the result to
        /// configData.Validate only after the whole string has split cleanly, and stores the
        /// outcome in IsGs1Compilant.
        /// </summary>
        private void Validate(Func<CodeContext, bool> validate)
        {
            configData.AddValidator(validate);
        }

    }
}
