/*
 * Reads values either through a dotted property path such as "A.B.C" (PropertyAccessor) or as a
 * fixed value (DirectAccessor), both behind IPropertyAccessor. PropertyAccessor resolves its chain
 * of PropertyInfo objects lazily against the runtime type of the object passed to Get. It keeps
 * that chain until a start object of a different type arrives, then walks the chain, feeding each
 * property's value into the next lookup.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Core.Reflection
{
#region PropertyAccessor
	public class PropertyAccessor : IPropertyAccessor
	{
	    #region Implementation

        List<PropertyInfo> propertyInfos = new List<PropertyInfo>();
        string property;
        static char[] split = new[] { '.' };

        public PropertyAccessor(string property)
		{
			this.property = property;
		}

        private void GeneratePropertyInfoList(Type type)
        {
            // Lookup errors, such as an ambiguous property name, are rethrown as ArgumentException
            // with the message "TypeName:path" and the original exception as the inner one.
            try
            {
                string[] propertyList = property.Split(split);
                Type classType = type;
                propertyInfos.Clear();

                for (int i = 0; i < propertyList.Length; i++)
                {
                    // Resolves public properties by exact, case-sensitive name.
                    var pi = classType.GetProperty(propertyList[i]);
                    // An unknown segment ends the chain silently, so Get returns the value reached
                    // at the last resolved segment. For example, "Name.Bogus" on a type with a
                    // Name property yields the Name value.
                    if (pi == null) break;

                    propertyInfos.Add(pi);
                    // The next segment is looked up on the declared property type, not on the
                    // runtime type of the value.
                    classType = pi.PropertyType;
                }
            }
            catch (NullReferenceException E)
            {
                throw new ArgumentException(type.Name + ":" + property, E);
            }
            catch (AmbiguousMatchException E)
            {
                throw new ArgumentException(type.Name + ":" + property, E);
            }
            catch (ArgumentNullException E)
            {
                throw new ArgumentException(type.Name + ":" + property, E);
            }
            catch (TargetException E)
            {
                throw new ArgumentException(type.Name + ":" + property, E);
            }
        }

        bool listGenerated;
        Type type;

        private void EnsureListRegeneration(Type newType)
        {
            // The chain is rebuilt only on first use or when start has a different runtime type
            // than the cached one. Alternating between two types therefore rebuilds it on every
            // call.
            if (listGenerated == false || newType != type)
            {
                // The flag is reset before generating, so if generation throws, the next call
                // retries instead of using a partly built list.
                listGenerated = false;
                type = newType;
                GeneratePropertyInfoList(type);
                listGenerated = true;
            }
        }

        #endregion

        #region Interface

        public object Get(object start)
        {
            // start must not be null, because its runtime type selects the chain.
            EnsureListRegeneration(start.GetType());

            try
            {
                object container = start;

                // If an intermediate value is null, the next GetValue raises TargetException. That
                // exception is rethrown as ArgumentException carrying only its message.
                for (int i = 0; i < propertyInfos.Count; i++)
                    container = propertyInfos[i].GetValue(container, null);

                return container;
            }
            catch (TargetException E)
            {
                throw new ArgumentException(E.Message);
            }
        }

        public override string ToString()
        {
            return property;
        }

        #endregion
	}
	#endregion

	#region DirectAccessor

	/// <summary>
	/// Returns the stored value and ignores start. ToString wraps the value in quotes and shows
	/// null as ''.
	/// </summary>
	public class DirectAccessor : IPropertyAccessor
	{
		object value;

		public DirectAccessor(object value)
		{
			this.value = value;
		}

		public object Get(object start)
		{
			return value;
		}

		public override string ToString()
		{
			return "'" + (value == null ? "" : value.ToString()) + "'";
		}
	}

	#endregion
}
