/*
 * Parses enum T from an exact member name. Null, empty or unknown text is logged as a warning and
 * replaced by a default that is stored separately for each T.
 */
using Core.Types;
using Core.Tools;

namespace Core.Reflection
{
	public static class EnumByStringWithDefaultValueOnErrorParseHelper<T>
	{
		/// <summary>
		/// The field is static for each closed type T and is shared by every caller. Until
		/// SetDefaultValue runs, it holds default(T).
		/// </summary>
		static T _defaultValue;

		public static void SetDefaultValue(T defaultValue)
		{
			_defaultValue = defaultValue;
		}

		public static T Parse([CanBeNull]string text)
		{
			// IsDefined with a string matches member names only, case-sensitively, so text such as
			// "1" or a name with different casing also gets the default.
			if (string.IsNullOrEmpty(text) || !System.Enum.IsDefined(typeof(T), text))
			{
				Log.Instance.LogWarning("EnumParser: Value {0} is not defined in type {1} - default value [{2}] applied",
					text, typeof(T).Name, _defaultValue);

				return _defaultValue;
			}

			return (T)System.Enum.Parse(typeof(T), text);
		}
	}
}
