/*
 * Gives runtime expressions static string helpers: tail extraction, masking, prefixing, random
 * codes and two check-value appenders. RandomString draws each character through NextIndex, which
 * turns four bytes from a cryptographic generator into an even index by rejecting and redrawing.
 * The check appenders encode the text as ASCII first, so each non-ASCII character is hashed as
 * '?'.
 */
namespace Core.Tools.SpringExpressions
{
	using System.Collections;
	using System.Security.Cryptography;
	using System.Text;

	using Cryptography;

	using global::Core.Types;

	/// <summary>
	///		Предоставляет контекст с полезными функциями для использования в выражениях Spring.NET
	/// </summary>
	[UsedImplicitly]
	[PublicAPI]
	public class SpringExpressionStringToolsContext
	{
		/// <summary>
		///		Возвращет правую часть строки, длиной в заданное количество символов
		/// </summary>
		/// <param name="str">Строка</param>
		/// <param name="length">Длина правой части в символах</param>
		/// <returns>Строка результата</returns>
		[NotNull]
		public static string RightmostSubstring(string str, int length)
		{
			// The start index is Length minus length, so "123456789" with 4 gives "6789"; a length
			// above str.Length or below zero throws ArgumentOutOfRangeException.
			return str.Substring(str.Length - length);
		}

		/// <summary>
		///		Возвращает строку, состоящую из случайных символов заданного алфавита
		/// </summary>
		/// <param name="alphabet">Допустимый алфавит</param>
		/// <param name="length">Длина последовательности</param>
		/// <returns>Строка</returns>
		[NotNull]
		public static string RandomString(string alphabet, int length)
		{
			StringBuilder res = new StringBuilder(length);

			using (var rnd = new RNGCryptoServiceProvider())
			{
				var buffer = new byte[4];

				// With an empty alphabet and a positive length, NextIndex divides by zero.
				for (int i = 0; i < length; ++i)
					res.Append(alphabet[NextIndex(rnd, buffer, alphabet.Length)]);
			}

			return res.ToString();
		}

		/// <summary>
		///		Возвращает равномерно распределённый случайный индекс от 0 до <paramref name="count"/> (не включая)
		/// </summary>
		private static int NextIndex(RandomNumberGenerator rnd, byte[] buffer, int count)
		{
			uint range = (uint)count;
			// Redraws values at or above the largest multiple of range, so every index has equal
			// weight: for range 10, limit is 4294967290 and the six values above it are redrawn.
			uint limit = uint.MaxValue - uint.MaxValue % range;
			uint value;

			do
			{
				rnd.GetBytes(buffer);
				// The four bytes are assembled little-endian into one 32-bit value.
				value = (uint)(buffer[0] | buffer[1] << 8 | buffer[2] << 16 | buffer[3] << 24);
			}
			while (value >= limit);

			return (int)(value % range);
		}

		/// <summary>
		///		Возвращает последовательность, в которой каждая строка из <paramref name="suffixes"/> дополнена спереди строкой <paramref name="prefix"/>
		/// </summary>
		/// <param name="prefix">Префикс</param>
		/// <param name="suffixes">Суффиксы</param>
		[NotNull]
		public static IEnumerable StringsWithPrefix(string prefix, IEnumerable suffixes)
		{
			// Runs lazily, only when enumerated; an element that is not a string throws
			// InvalidCastException at that point.
			foreach (string suffix in suffixes)
				yield return prefix + suffix;
		}

		/// <summary>
		///		Маскировка строки
		/// </summary>
		/// <param name="str">Строка</param>
		/// <param name="leaveLeft">Количество символов для оставления слева</param>
		/// <param name="leaveRight">Количество символов для оставления справа</param>
		[NotNull]
		public static string MaskString([CanBeNull] string str, int leaveLeft, int leaveRight)
		{
			if (string.IsNullOrEmpty(str))
				return string.Empty;

			// A string no longer than the two kept parts would have nothing to hide, so it is
			// returned unmasked.
			if (str.Length <= leaveLeft + leaveRight)
				return str;

			// "1234567890123456" with 4 and 4 gives "1234********3456".
			return str.Substring(0, leaveLeft) + new string('*', str.Length - leaveLeft - leaveRight) + str.Substring(str.Length - leaveRight);
		}

		/// <summary>
		///		Добавляет к строке <paramref name="text"/> контрольное число EAN
		/// </summary>
		/// <remarks>
		///		https://ru.wikipedia.org/wiki/EAN-13
		/// </remarks>
		public static string AppendEanCrc(string text)
		{
			var eanControl = HashHelper.GetEanControlDigit(Encoding.ASCII.GetBytes(text));
			// Adding the digit to '0' maps 0-9 to '0'-'9'.
			return text + (char)('0' + eanControl);
		}

		/// <summary>
		///		Добавляет к строке <paramref name="text"/> 16-битную контрольную частть для платёжного штрихкода Е350
		///		(используется в парковках)
		/// </summary>
		public static string AppendLorreDexParkingCrc(string text)
		{
			var bytes = Encoding.ASCII.GetBytes(text);
			int count, crc = 0;

			for (int j = 0; j < bytes.Length; j++)
			{
				// Feeds each byte into a shift register with polynomial 0x8005, starting from 0
				// and taking the most significant bit first.
				for (count = 0x80; count != 0; count >>= 1)
				{
					if ((crc & 0x8000) != 0)
						crc = (crc << 1) ^ 0x8005;
					else
						crc <<= 1;

					if ((bytes[j] & count) != 0)
						crc ^= 0x8005;
				}
			}

			// Bits above 15 never reach the low 16, so the mask leaves the 16-bit value; "x4"
			// writes four lowercase hex digits, so empty text gets "0000".
			var secSpaceString = (0xffff & crc).ToString("x4");
			return text + secSpaceString;
		}

		/// <summary>
		///		Содержит единственный экземпляр класса <see cref="SpringExpressionStringToolsContext"/>.
		/// </summary>
		public static readonly SpringExpressionStringToolsContext Instance = new SpringExpressionStringToolsContext();
	}
}
