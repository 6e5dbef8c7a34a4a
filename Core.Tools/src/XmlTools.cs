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
			for (int i = 0; i < str.Length; i++)
			{
				char currentCharacter = str[i];
				// Keeps tab, newline, carriage return, characters from 0x20 to 0xD7FF,
				// from 0xE000 to 0xFFFD and well-formed surrogate pairs.
				// Unpaired surrogate halves and 0xFFFE/0xFFFF are removed.
				if (char.IsHighSurrogate(currentCharacter) && i + 1 < str.Length && char.IsLowSurrogate(str[i + 1]))
				{
					retVal.Append(currentCharacter).Append(str[i + 1]);
					i++;
					continue;
				}
				if ((currentCharacter >= 0x20 && currentCharacter <= 0xD7FF) ||
				    (currentCharacter >= 0xE000 && currentCharacter <= 0xFFFD) ||
				    (currentCharacter == 0x9 /* == '\t' == 9   */) ||
				    (currentCharacter == 0xA /* == '\n' == 10  */) ||
				    (currentCharacter == 0xD /* == '\r' == 13  */))
					retVal.Append(currentCharacter);
			}
			return retVal.ToString();
		}
	}
}
