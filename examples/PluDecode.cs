using System;
using System.IO;
using Core.Plu;
using Core.Plu.Import;

namespace Examples
{
    // plu <config.xml> <code>...: reads the PLU configuration XML as the default configuration, then decodes each
    // scanned code (a leading symbology identifier such as ]C1 selects GS1-128) and prints its type, PLUs, weight,
    // value and GS1 fields.
    static class PluDecode
    {
        public static int Run(string[] args)
        {
            using (var stream = File.OpenRead(args[0]))
                new PluConfigurationReader().ReadConfigFromFile(stream, true);
            for (int i = 1; i < args.Length; i++)
            {
                string code = args[i];
                BarCodeSymbology symbology;
                Plu plu = BarCodeSymbologyHelper.TryGetSymbology(code, out symbology)
                    ? new Plu(code.Substring(3), symbology)
                    : new Plu(code);
                Console.WriteLine("{0}: type {1}, valid {2}, db {3}, full {4}", code, plu.HasType ? plu.Type.ToString() : "-",
                    plu.IsValid, plu.DBPlu, plu.FullPlu);
                if (plu.HasWeight)
                    Console.WriteLine("  weight {0}", plu.GetWeight().ToInvariantString());
                if (plu.HasValue)
                    Console.WriteLine("  value {0}", plu.GetValue().ToInvariantString());
                if (plu.HasType && plu.Type == PluType.Gs1PluType)
                    Console.WriteLine("  gs1 gtin {0}, batch {1}, expiry {2}, net weight {3}", plu.Gs1Data.Gtin,
                        plu.Gs1Data.BatchNumber, plu.Gs1Data.ExpiryDate == null ? "-" : plu.Gs1Data.ExpiryDate.DateTime.ToString("yyyy-MM-dd"), plu.Gs1Data.NetWeight);
            }
            return 0;
        }
    }
}
