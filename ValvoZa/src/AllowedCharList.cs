using System.Collections;
using ValvoZa.Data;

namespace ValvoZa
{
	/// <summary>
	/// Utility class that handles creating allowed character lists from masks.
	/// </summary>
	public class AllowedCharList
	{
		private static readonly char[] digits = "0123456789".ToCharArray();
		private static readonly char[] letters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ".ToCharArray();
		private static readonly char[] space = " ".ToCharArray();
		private static readonly char[] signs = "-+".ToCharArray();
		private static readonly char[] special = "!@#$%^&*()_={[}]|\\:\"<,>.?/~`".ToCharArray();

		/// <summary>
		/// Creates a list containing all allowed symbols as defined by the mask.
		/// </summary>
		/// <param name="mask">The mask.</param>
		/// <returns>Array of allowed symbols.</returns>
		public static char[] Create(JalleniaCmdInputMaskFlags mask)
		{
			ArrayList list = new ArrayList();

			if((mask & (JalleniaCmdInputMaskFlags.MoneyInput | JalleniaCmdInputMaskFlags.DateInput | JalleniaCmdInputMaskFlags.TimeInput)) > 0)
			{
				list.AddRange(digits);
				return (char[]) list.ToArray(typeof (char));
			}

			if((mask & JalleniaCmdInputMaskFlags.Digits) > 0)
				list.AddRange(digits);

			if((mask & JalleniaCmdInputMaskFlags.Letters) > 0)
				list.AddRange(letters);

			if((mask & JalleniaCmdInputMaskFlags.Space) > 0)
				list.AddRange(space);

			if((mask & JalleniaCmdInputMaskFlags.Sign) > 0)
				list.AddRange(signs);

			if((mask & JalleniaCmdInputMaskFlags.SpecialChars) > 0)
				list.AddRange(special);

			return (char[]) list.ToArray(typeof (char));
		}
	}
}
