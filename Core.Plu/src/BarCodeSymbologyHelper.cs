/*
 * Maps the two characters that follow a leading ']' in a raw scanned string to a BarCodeSymbology
 * value and returns whether a known pair was found.
 */
using Core.Types;

namespace Core.Plu
{
	public static class BarCodeSymbologyHelper
	{
		public static bool TryGetSymbology([CanBeNull]string rawBarcode, out BarCodeSymbology symbology)
		{
			symbology = BarCodeSymbology.Unknown;
			
			// At least three characters are needed: ']' plus the pair. Null, shorter or unprefixed
			// input returns false and leaves symbology as Unknown.
			if (rawBarcode == null || rawBarcode.Length <= 2 || rawBarcode[0] != ']')
			{
				return false;
			}
		    switch (rawBarcode.Substring(1, 2))
			{
				case "E0":
				case "E4":
					symbology = BarCodeSymbology.Ean;
					return true;
				case "e0":
					symbology = BarCodeSymbology.Gs1Databar;
					return true;
			    case "C1":
			        symbology = BarCodeSymbology.Gs1_128;
			        return true;
			    case "C0":
			    case "C2":
			        symbology = BarCodeSymbology.Code128;
			        return true;
				case "Q0":
				case "Q4":
				case "Q1":
				case "Q2":
				case "Q3":
				case "Q5":
				case "Q6":
					symbology = BarCodeSymbology.QrCode;
					return true;
                case "I0":
                case "I1":
                case "I3":
                    symbology = BarCodeSymbology.Interleaved2Of5;
                    return true;
				// An unlisted pair also returns false with Unknown, so callers cannot tell it
				// apart from unprefixed input.
				default:
					return false;
			}
		}
	}
}
