using System;
using System.Collections.Generic;
using System.Reflection;
using System.Diagnostics;
namespace Core.Reflection
{
	/// <summary>
	/// Lists every public instance property path of a type, recursing into property types, for
	/// example "Address" and "Address.City". Results are built once and cached.
	/// </summary>
	public class PropertyLister
	{
		Type type;
		Dictionary<string, Type> types;
		List<string> names;
		HashSet<Type> visiting;

		public PropertyLister(Type type)
		{
			this.type = type;
		}

		public Type GetPropertyType(string name)
		{
			if (types == null)
			{
				ListProperties();
			}

			Debug.Assert(types != null, "Types == null!");

			if (types.ContainsKey(name) == false)
			{
				return null;
			}
			else
			{
				return types[name];
			}
		}


		string GetAccessNamePrefix(string start)
		{
			if (start == "")
			{
				return "";
			}
			return start + ".";
		}

		/// <summary>
		/// Recursion stops at a type already on the current path, so a property whose type leads back
		/// to one already visited is listed but not expanded. Properties on built-in types such as string are included too.
		/// </summary>
		void ListProperties(string start, Type currentType)
		{
			if (!visiting.Add(currentType))
			{
				return;
			}
			foreach (var pi in currentType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				string s = GetAccessNamePrefix(start) + pi.Name;

				names.Add(s);
				// A path seen twice makes Dictionary.Add throw ArgumentException.
				types.Add(s, pi.PropertyType);

				ListProperties(s, pi.PropertyType);
			}
			visiting.Remove(currentType);
		}

		void ListProperties()
		{
			types = new Dictionary<string, Type>();
			names = new List<string>();
			visiting = new HashSet<Type>();

			ListProperties("", type);
		}

		/// <summary>
		/// Returns the cached list itself, so changes a caller makes to it are seen by later
		/// callers.
		/// </summary>
		public List<string> GetProperties()
		{
			if (names == null)
				ListProperties();

			return names;
		}
	}
}
