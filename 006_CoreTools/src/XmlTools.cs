using System.Text;
using Core.Types;

namespace Core.Tools
{
	public static class XmlTools
	{
		/// <summary>
		/// Removes all XML non-parsable characters.
		/// </summary>
		/// http://stackoverflow.com/questions/250964/remove-invalid-xml-chars-from-a-xml-file-in-c-sharp
		[CanBeNull]
		public static string RemoveInvalidXmlCharacters([CanBeNull] string str)
		{
			if (str == null) return null;

			StringBuilder retVal = new StringBuilder(str.Length);
			foreach (char currentCharacter in str)
			{
				// Keeps tab, newline, carriage return and characters from 0x20 to 0xD7FF.
				// Everything above 0xD7FF is removed, which includes surrogate halves, so
				// characters outside the BMP are lost.
				if ((currentCharacter >= 0x20 && currentCharacter <= 0xD7FF) ||
				    (currentCharacter == 0x9 /* == '\t' == 9   */) ||
				    (currentCharacter == 0xA /* == '\n' == 10  */) ||
				    (currentCharacter == 0xD /* == '\r' == 13  */))
					retVal.Append(currentCharacter);
			}
			return retVal.ToString();
		}
	}
}
