/*
 * Chooses how a scanned PLU string is decoded: as a GS1 element string, through a mask from the
 * default PLU configuration, or as an unknown code. These are tried in that order. GS1 parsing is
 * tried only when the scanner reports GS1-128 or GS1 DataBar, or when no symbology (or Unknown) is
 * given and the string looks numeric.
 */
using Core.Plu.DecodingPolicies;
using Core.Plu.GS1;
using Core.Tools;
using Core.Types;

namespace Core.Plu.DecodingPolicies
{
    internal class DecodingPolicySelectionFacade
    {
        private static readonly Parser Parser = new Parser();

        public static IDecodingPolicy Create([NotNull] string plu, BarCodeSymbology? symbology)
        {
            var selectGs1ByTransmittedSymbology = symbology.HasValue && symbology.Value != BarCodeSymbology.Unknown &&
                                                  (symbology.Value == BarCodeSymbology.Gs1_128 ||
                                                   symbology.Value == BarCodeSymbology.Gs1Databar);
            // True for any other reported symbology, such as Ean, and skips GS1 parsing entirely.
            var selectGs1ByPluLength =
                symbology.HasValue && symbology.Value != BarCodeSymbology.Unknown && !selectGs1ByTransmittedSymbology;

            var isPluNumber = plu.Length > 14 || (plu.Length == 14 && StringTools.ContainsOnlyDigits(plu));

            if (!selectGs1ByPluLength && (selectGs1ByTransmittedSymbology || isPluNumber))
            {
                var parsedPlu = plu;
                // A bare 14-digit GTIN gets AI 01 prepended, so 12345678901231 is parsed as
                // 0112345678901231 and the parser sees a GTIN element.
                if (plu.Length == 14 && !selectGs1ByTransmittedSymbology)
                    parsedPlu = "01" + parsedPlu;

                var context = Parser.Parse(parsedPlu);
                if ((selectGs1ByTransmittedSymbology && context.ParsedSuccessfully) ||
                    (!selectGs1ByTransmittedSymbology && context.IsForSale))
                    return new Gs1PluDecodingPolicy(context, parsedPlu);
            }

            if (PluConfigurationManager.Instance.DefaultConfig != null)
            {
                var mask = PluConfigurationManager.Instance.DefaultConfig.FindMaskForPlu(plu);
                if (mask != null)
                    return new MaskedPluDecodingPolicy(mask, plu);
            }

            return new UnknownPluDecodingPolicy(plu);
        }
    }
}
