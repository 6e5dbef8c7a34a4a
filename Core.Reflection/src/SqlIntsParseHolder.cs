using System;
using System.Data.SqlTypes;
using System.Globalization;

namespace Core.Reflection
{
#region Nullable data types

	/// <summary>
	/// Provides Parse Functions for nullable SQL types.
	/// </summary>
	public class SqlIntsParseHolder
	{
		/// <summary>
		/// Parse a string into a SqlInt16. When data is invalid an exception is thrown.
		/// </summary>
		/// <param name="text">text to parse. Must either be a valid nonlocalized number representation 
		/// or any capitalizations of the string "NULL"</param>
		public static SqlInt16 ParseSqlInt16(string text)
		{
			// Whitespace-only text, or "null" in any casing, gives SqlInt16.Null. A null argument
			// throws NullReferenceException.
			var temp = text.Trim().ToLower();
			if (temp.Length == 0 || temp == "null")
				return SqlInt16.Null;
			else
				return new SqlInt16(Int16.Parse(text, CultureInfo.InvariantCulture));
		}
		/// <summary>
		/// Parse a string into a SqlInt32. When data is invalid an exception is thrown.
		/// </summary>
		/// <param name="text">text to parse. Must either be a valid nonlocalized number representation 
		/// or any capitalizations of the string "NULL"</param>
		public static SqlInt32 ParseSqlInt32(string text)
		{
			var temp = text.Trim().ToLower();
			if (temp.Length == 0 || temp == "null")
				return SqlInt32.Null;
			else
				return new SqlInt32(Int32.Parse(text, CultureInfo.InvariantCulture));
		}
		/// <summary>
		/// Parse a string into a SqlInt64. When data is invalid an exception is thrown.
		/// </summary>
		/// <param name="text">text to parse. Must either be a valid nonlocalized number representation 
		/// or any capitalizations of the string "NULL"</param>
		public static SqlInt64 ParseSqlInt64(string text)
		{
			var temp = text.Trim().ToLower();
			if (temp.Length == 0 || temp == "null")
				return SqlInt64.Null;
			else
				return new SqlInt64(Int64.Parse(text, CultureInfo.InvariantCulture));
		}
	}
#endregion
}
