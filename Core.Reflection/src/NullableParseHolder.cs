using System;

namespace Core.Reflection
{
#region Nullable types

	/// <summary>
	/// Provides Parse Functions for nullable types.
	/// </summary>
	public class NIntsParseHolder
	{
		/// <summary>
		/// Parse a string into a NInt32. When data is invalid <see langword="null"/> is returned.
		/// </summary>
		/// <param name="text">text to parse. Must either be a valid nonlocalized number representation 
		/// or any capitalizations of the string "NULL"</param>
		public static Core.Types.NInt32 ParseNInt32(string text)
		{
			// A null argument throws NullReferenceException. Empty or "null" text gives
			// default(NInt32).
			var temp = text.Trim().ToLower();
			if (temp.Length == 0 || temp == "null")
				return default(Core.Types.NInt32);
			else 
				return new Core.Types.NInt32(Int32.Parse(text, System.Globalization.CultureInfo.InvariantCulture));
		}
	}

	/// <summary>
	/// Provides a Parse Function for nullable value types.
	/// </summary>
	public class NullableParseHolder<T> where T : struct
	{
		/// <summary>
		/// Parse a string into a nullable value. Empty text or any capitalizations of the string "NULL" give <see langword="null"/>.
		/// </summary>
		public static T? Parse(string text)
		{
			// Null or empty text gives null, so null input does not throw here, unlike the Sql
			// parsers.
			if (string.IsNullOrEmpty(text))
				return null;

			var temp = text.Trim().ToLower();
			if (temp.Length == 0 || temp == "null")
				return null;
			else
				return (T)Convert.ChangeType(temp, typeof(T));
		}
	}
	#endregion
}
