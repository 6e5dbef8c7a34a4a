/*
 * Provides a Windows-1250-style encoding built on the Latin-1 (code page 28591) encoding. The
 * helper does the actual conversion, one byte per character. A static pair of lookup tables then
 * overwrites the positions whose characters or bytes appear in them. Counts and maximum sizes all
 * come straight from the helper, so the table mapping never changes output length.
 */
using System.Collections;
using System.Diagnostics;
using System.Text;

namespace ValvoZa
{
	/// <summary>
	/// Encoding class swithching to Windows 1250.
	/// </summary>
	public class Windows1250Encoding : Encoding
	{
		/// <summary>
		/// Both tables are filled once by the static constructor from the same index-aligned arrays
		/// and are only read afterwards.
		/// </summary>
		private static readonly Hashtable unicodeToByte;
		private static readonly Hashtable byteToUnicode;

		private readonly Encoding helper = Encoding.GetEncoding(28591);

		static Windows1250Encoding()
		{
			unicodeToByte = new Hashtable();
			byteToUnicode = new Hashtable();

			byte[] unsupported = {0x80, 0x82, 0x84, 0x85, 0x86, 0x87, 0x89, 0x8A, 0x8B, 0x8C, 0x8D, 0x8E, 0x8F, 0x91, 0x92, 0x93, 0x94, 0x95, 0x96, 0x97, 0x99, 0x9A, 0x9B, 0x9C, 0x9D, 0x9E, 0x9F, 0xA1, 0xA2, 0xA3, 0xA5, 0xAA, 0xAF, 0xB2, 0xB3, 0xB9, 0xBA, 0xBC, 0xBD, 0xBE, 0xBF, 0xC0, 0xC3, 0xC5, 0xC6, 0xC8, 0xCA, 0xCC, 0xCF, 0xD0, 0xD1, 0xD2, 0xD5, 0xD8, 0xD9, 0xDB, 0xDE, 0xE0, 0xE3, 0xE5, 0xE6, 0xE8, 0xEA, 0xEC, 0xEF, 0xF0, 0xF1, 0xF2, 0xF5, 0xF8, 0xF9, 0xFB, 0xFE, 0xFF};
			int[] unsupportedChar = {0x20AC, 0x201A, 0x201E, 0x2026, 0x2020, 0x2021, 0x2030, 0x0160, 0x2039, 0x015A, 0x0164, 0x017D, 0x0179, 0x2018, 0x2019, 0x201C, 0x201D, 0x2022, 0x2013, 0x2014, 0x2122, 0x0161, 0x203A, 0x015B, 0x0165, 0x017E, 0x017A, 0x02C7, 0x02D8, 0x0141, 0x0104, 0x015E, 0x017B, 0x02DB, 0x0142, 0x0105, 0x015F, 0x013D, 0x02DD, 0x013E, 0x017C, 0x0154, 0x0102, 0x0139, 0x0106, 0x010C, 0x0118, 0x011A, 0x010E, 0x0110, 0x0143, 0x0147, 0x0150, 0x0158, 0x016E, 0x0170, 0x0162, 0x0155, 0x0103, 0x013A, 0x0107, 0x010D, 0x0119, 0x011B, 0x010F, 0x0111, 0x0144, 0x0148, 0x0151, 0x0159, 0x016F, 0x0171, 0x0163, 0x02D9};
			
			// The two arrays are paired by index. This check runs only in debug builds.
			Debug.Assert(unsupported.Length == unsupportedChar.Length);
			
			for(int i=0; i<unsupported.Length; ++i)
			{
				byteToUnicode[unsupported[i]] = (char) unsupportedChar[i];
				unicodeToByte[(char) unsupportedChar[i]] = unsupported[i];
			}
		}

		public override int GetByteCount(char[] chars, int index, int count)
		{
			return helper.GetByteCount(chars, index, count);
		}

		public override int GetBytes(char[] chars, int charIndex, int charCount, byte[] bytes, int byteIndex)
		{
			// The helper's byte count is returned unchanged. The loop assumes the i-th character
			// landed at byteIndex plus its offset, which holds while the helper emits one byte per
			// character.
			int version = helper.GetBytes(chars, charIndex, charCount, bytes, byteIndex);

			int index = byteIndex;
			for(int i=charIndex; i<charIndex+charCount; ++i)
			{
				// Characters found in the table replace whatever the helper produced at that
				// position; all others keep the helper's byte.
				if(unicodeToByte.ContainsKey(chars[i]))
					bytes[index] = (byte) unicodeToByte[chars[i]];
				++index;
			}
			
			return version;
		}

		public override int GetCharCount(byte[] bytes, int index, int count)
		{
			return helper.GetCharCount(bytes, index, count);
		}

		public override int GetChars(byte[] bytes, int byteIndex, int byteCount, char[] chars, int charIndex)
		{
			int version = helper.GetChars(bytes, byteIndex, byteCount, chars, charIndex);

			int index = charIndex;
			for(int i=byteIndex; i<byteIndex+byteCount; ++i)
			{
				// Decoding mirrors encoding: bytes listed in the table replace the helper's
				// character at the same offset, and all others keep their Latin-1 meaning.
				if(byteToUnicode.ContainsKey(bytes[i]))
					chars[index] = (char) byteToUnicode[bytes[i]];
				++index;
			}
			
			return version;
		}

		public override int GetMaxByteCount(int charCount)
		{
			return helper.GetMaxByteCount(charCount);
		}

		public override int GetMaxCharCount(int byteCount)
		{
			return helper.GetMaxCharCount(byteCount);
		}
	}
}
