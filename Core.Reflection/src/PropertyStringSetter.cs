/*
 * Sets a named property of an object from a string. PropertyStringSetter checks the property and
 * type when it is constructed. On each Set it fetches from PropertyStringSettersManager the
 * emitted setter for that type and property, which parses the string and assigns the result.
 * PropertyStringSettersGenerator builds a map from lower-cased property name to such a setter for
 * each public property whose type the manager can parse.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Core.Reflection
{
	public interface IPropertyStringSetter
	{
		void Set(object target, string value);
	}

	[Serializable]
	public class PropertyStringSetterException : Exception
	{
		public PropertyStringSetterException(string text) : base(text) { }
	}
	
#region PropertyStringSetter

	public class PropertyStringSetter : IPropertyStringSetter
	{
		#region Implementation

		Type objectType;
		string propertyName;

		public PropertyStringSetter(Type objectType, string propertyName)
		{
			if (objectType.GetProperty(propertyName) == null)
			{
				throw new PropertyStringSetterException(string.Format("Property \"{0}\" does not exist for type {1}.", propertyName, objectType));
			}
			else
			{
				Init(objectType, propertyName);
			}
		}
		
		public PropertyStringSetter(Type targetType, PropertyInfo propertyInfo)
		{
			// Only the name of propertyInfo is kept, and it is not checked against targetType
			// here.
			Init(targetType, propertyInfo.Name);
		}

		/// <summary>Set a property on the specified object.</summary>
		/// <param name="target">target object. Must be of the type specified in the constructor.</param>
		/// <param name="value">Value to set. The PropertyStringySetter will attempt to convert this to a correct type.</param>
		public void Set(object target, string value)
		{
			// The manager caches compiled setters per type and property name, so only the first
			// Set for a given pair triggers compilation.
			PropertyStringSettersManager.Instance.GetSetter(objectType, propertyName).Set(target, value);
		}

		private void Init(Type objectType, string propertyName)
		{
			// IsVisible is also true for public types nested in public types. The emitted setter
			// lives in a separate dynamic assembly and can only cast to visible types.
			if (!objectType.IsVisible)
			{
				throw new PropertyStringSetterException("Class " + objectType.Name + " must be a public class!");
			}
			else
			{
				this.objectType = objectType;
				this.propertyName = propertyName;
			}
		}

		#endregion Implementation
	}

	#endregion PropertyStringSetter

	public static class PropertyStringSettersGenerator
	{
		public static Dictionary<string, IPropertyStringSetter> GetSetters(Type entityType, params string[] propertyNamesToOmit)
		{
			// IsPublic is false for nested types even when they are declared public, so nested
			// types are rejected here even though PropertyStringSetter accepts them.
			if (!entityType.IsPublic)
			{
				throw new Exception(string.Format("PropertyStringSettersGenerator::GetSetters: The specified type '{0}' is not a public type!", entityType.Name));
			}
			var retVal = new Dictionary<string, IPropertyStringSetter>();
			var settersManager = PropertyStringSettersManager.Instance;
			var propertiesInfos = entityType.GetProperties();
			foreach (var info in propertiesInfos)
			{
				bool omitted = false;
				foreach (var propertyNameToOmit in propertyNamesToOmit)
				{
					// Being omitted only suppresses the warning below. A property whose type has a
					// parser is still added even when it is listed in propertyNamesToOmit.
					if (propertyNameToOmit == info.Name)
					{
						omitted = true;
					}
				}

				if (settersManager.HasSetterForType(info.PropertyType))
				{
					// Keys are lower-cased names, so two properties that differ only in case make
					// Add throw. A property without a public setter still gets an entry, and
					// calling Set on it throws MissingMethodException.
					retVal.Add(info.Name.ToLower(), settersManager.GetSetter(entityType, info.Name));
				}
				else if (!omitted)
				{
					Core.Tools.Log.Instance.LogWarning(
						"PropertyStringSettersGenerator: Do not know how to handle a property type '{0}' in '{1}'!",
						new object[] { info.PropertyType, entityType });
				}
			}

			return retVal;
		}
	}
}
