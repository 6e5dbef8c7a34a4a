/*
 * Converts a member name or numeric string to enum T, throwing on bad text.
 */
namespace Core.Reflection
{
	public class EnumByStringParseHelper<T>
	{
		public static T Parse(string text)
		{
			return (T)System.Enum.Parse(typeof(T), text);
		}
	}
}
