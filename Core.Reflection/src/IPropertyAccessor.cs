/*
 * Contract for getting a value relative to a given start object.
 */
namespace Core.Reflection
{
	public interface IPropertyAccessor
	{
		object Get(object start);
	}
}
