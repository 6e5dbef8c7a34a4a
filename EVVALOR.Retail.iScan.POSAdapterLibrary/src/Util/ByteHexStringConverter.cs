/*
 * Converts byte arrays to lowercase hex strings and back. It returns null instead of throwing when
 * the input is null or, when parsing, odd-length or holding a non-hex character.
 */
using System;
namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Util
{
	public abstract class ByteHexStringConverter
	{
		private static char[] HEXDIGITS = new char[]{'0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'a', 'b', 'c', 'd', 'e', 'f'};
		public static string HexDigitStringFor(byte[] bytes)
		{
			string result;
			if (bytes == null)
			{
				result = null;
			}
			else
			{
				char[] temp = new char[2 * bytes.Length];
				int pos = 0;
				for (int length = bytes.Length; pos < length; pos++)
				{
					// The high nibble comes first. For byte 0xAB (171), 171 >> 4 is 10, giving
					// 'a', and 171 & 15 is 11, giving 'b', so the pair is "ab".
					temp[2 * pos] = HEXDIGITS[bytes[pos] >> 4 & 15];
					temp[2 * pos + 1] = HEXDIGITS[bytes[pos] & 15];
				}
				result = new string(temp);
			}
			return result;
		}
		private static int IntForHex(char hexDigit)
		{
			int result;
			if ('0' <= hexDigit && hexDigit <= '9')
			{
				result = hexDigit - 48;
			}
			else if ('a' <= hexDigit && hexDigit <= 'f')
			{
				result = 10 + hexDigit - 97;
			}
			else
			{
				// Upper-case digits are accepted too, so "AB" and "ab" parse to the same byte.
				if ('A' > hexDigit || hexDigit > 'F')
				{
					throw new FormatException();
				}
				result = 10 + hexDigit - 65;
			}
			return result;
		}
		public static byte[] BytesFor(string hexDigits)
		{
			byte[] result;
			if (hexDigits == null || hexDigits.Length % 2 != 0)
			{
				result = null;
			}
			else
			{
				byte[] temp = new byte[hexDigits.Length / 2];
				try
				{
					int pos = 0;
					for (int length = temp.Length; pos < length; pos++)
					{
						int hiNibble = IntForHex(hexDigits[2 * pos]);
						int loNibble = IntForHex(hexDigits[2 * pos + 1]);
						temp[pos] = (byte)(hiNibble * 16 + loNibble);
					}
					result = temp;
				}
				catch (FormatException)
				{
					result = null;
				}
			}
			return result;
		}
		protected ByteHexStringConverter()
		{
		}
	}
}
