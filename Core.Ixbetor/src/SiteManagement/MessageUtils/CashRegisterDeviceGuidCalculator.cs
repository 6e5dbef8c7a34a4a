/*
 * Derives GUIDs from cash register and site numbers. GetDeviceGuid checks the register number and
 * pads it into the fourth group. It then appends the twelve-character site part built by
 * GetSiteGuidPart. That part splits the site number before its first digit, turns each leading
 * letter into two hex digits padded right to eight, and pads the remainder left to four.
 */
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Core.Types;

namespace Core.Ixbetor.SiteManagement.MessageUtils
{
	public class CashRegisterDeviceGuidCalculator
	{
		private const string CashRegisterDeviceIdTemplate = "43415348-5245-4700-{0}-{1}";
		private const int CashRegisterPartLength = 4;
		private const int GuidSiteNumberLettersPartLength = 8;
		private const int SiteNumberMaxInputLettersLength = 4;
		private const int SiteNumberMaxInputDigitsLength = 4;

		public virtual Guid GetDeviceGuid([NotNull] string cashRegisterNumber, [NotNull] string siteNumber)
		{
			ValidateParameters(cashRegisterNumber);

			var siteGuidPart = GetSiteGuidPart(siteNumber);

			// For example, register "1A" with site "AB12" gives
			// "43415348-5245-4700-001A-414200000012".
			return new Guid(string.Format(CashRegisterDeviceIdTemplate, cashRegisterNumber.PadLeft(CashRegisterPartLength, '0'), siteGuidPart));
		}

		public static string GetSiteGuidPart([NotNull] string siteNumber)
		{
			var letters = GetLetters(siteNumber);
			if (letters.Length > SiteNumberMaxInputLettersLength)
			{
				throw new ArgumentException("siteNumber letters part is too long!");
			}

			var digits = GetDigits(siteNumber);
			if (digits.Length > SiteNumberMaxInputDigitsLength)
			{
				throw new ArgumentException("siteNumber digits part is too long!");
			}

			return GetGuidLettersPart(letters) + GetGuidDigitsPart(digits);
		}

		private static string GetLetters([NotNull] string siteNumber)
		{
			return siteNumber.Substring(0, GetSplitBetweenLettersAndDigitsPosition(siteNumber));
		}

		private static string GetDigits([NotNull] string siteNumber)
		{
			// Everything from the first digit on counts as digits, so "A1B" yields "1B". A non-hex
			// character here later makes the Guid constructor throw FormatException.
			return siteNumber.Substring(GetSplitBetweenLettersAndDigitsPosition(siteNumber));
		}

	    private void ValidateParameters([NotNull] string cashRegisterNumber)
		{
			if (String.IsNullOrEmpty(cashRegisterNumber))
			{
				throw new ArgumentException("cashRegisterNumber is null or empty", "cashRegisterNumber");
			}

			if (cashRegisterNumber.Length > CashRegisterPartLength)
			{
				throw new ArgumentException("cashRegisterNumber is too long: " + cashRegisterNumber, "cashRegisterNumber");
			}

			int result;
			// The number is parsed as hex because it goes straight into a GUID group, so "1G"
			// fails here.
			if (!int.TryParse(cashRegisterNumber, NumberStyles.HexNumber, CultureInfo.CurrentCulture, out result))
			{
				throw new ArgumentException("cashRegisterNumber is invalid number: " + cashRegisterNumber, "cashRegisterNumber");
			}
		}

		private static string GetGuidLettersPart([NotNull] string letters)
		{
			var result = new StringBuilder();
			foreach (var letter in letters)
			{
				// Each character becomes its code in two hex digits, "A" giving "41". A code above
				// FF gives more digits, so four such letters overflow the eight-digit part.
				result.Append($"{Convert.ToInt32(letter):X2}");
			}
			return result.ToString().PadRight(GuidSiteNumberLettersPartLength, '0');
		}

		private static string GetGuidDigitsPart([NotNull] string digits)
		{
			return digits.PadLeft(CashRegisterPartLength, '0');
		}

		private static int GetSplitBetweenLettersAndDigitsPosition([NotNull] string siteNumber)
		{
			var match = Regex.Match(siteNumber, @"\d");
			// With no digit the split falls at the end, so the whole string counts as letters. An
			// empty site number gives twelve zeros.
			return match.Success ? match.Index : siteNumber.Length;
		}
	}
}
