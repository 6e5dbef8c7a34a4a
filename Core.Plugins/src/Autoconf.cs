/*
 * Fills an object from a configuration node. Each child element, in document order, sets the public
 * settable property of the same name; elements with no such property are skipped. The value is:
 * - for an element with classname (and assembly) attributes, a new object of that type, itself filled
 *   from the element before it is assigned (a device's Driver, a driver's Port);
 * - for a type that converts from text (string, numbers, bool, enums by name or number), the element's
 *   text, read with the invariant culture;
 * - for a list, a new list holding one item per child element, whatever its name;
 * - otherwise the object the property already holds (or a new one of the property's type), filled from
 *   the element.
 * A target that is an IAutoconfPropertiesTargetProvider also has its provided object filled from the
 * same node.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Core.Configuration;

namespace Core.Plugins
{
    public static class Autoconf
    {
        public static void Assemble(object target, Node node)
        {
            foreach (ValueNode child in node.Children)
            {
                PropertyInfo property = target.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .FirstOrDefault(p => p.Name == child.Name && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0);
                if (property == null)
                {
                    continue;
                }

                object current = IsText(property.PropertyType) || !property.CanRead ? null : property.GetValue(target);
                object value = CreateValue(property.PropertyType, child, current);
                if (!ReferenceEquals(value, current))
                {
                    property.SetValue(target, value);
                }
            }

            if (target is IAutoconfPropertiesTargetProvider provider)
            {
                Assemble(provider.GetAutoconfPropertiesTarget(), node);
            }
        }

        private static object CreateValue(Type type, ValueNode node, object current)
        {
            if (node.HasAttribute("classname"))
            {
                Type createdType = AssemblyLoader.Load(node.Attribute("assembly").GetString())
                    .GetType(node.Attribute("classname").GetString(), true);
                object created = Activator.CreateInstance(createdType, true);
                Assemble(created, node);
                return created;
            }

            if (IsText(type))
            {
                return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(node.GetString());
            }

            Type itemType = GetListItemType(type);
            if (itemType != null)
            {
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(itemType));
                foreach (ValueNode item in node.Children)
                {
                    list.Add(CreateValue(itemType, item, null));
                }

                return list;
            }

            object nested = current ?? Activator.CreateInstance(type, true);
            Assemble(nested, node);
            return nested;
        }

        private static bool IsText(Type type)
        {
            return TypeDescriptor.GetConverter(type).CanConvertFrom(typeof(string));
        }

        private static Type GetListItemType(Type type)
        {
            if (!type.IsGenericType)
            {
                return null;
            }

            Type definition = type.GetGenericTypeDefinition();
            return definition == typeof(List<>) || definition == typeof(IList<>) || definition == typeof(ICollection<>)
                   || definition == typeof(IEnumerable<>) || definition == typeof(IReadOnlyList<>) || definition == typeof(IReadOnlyCollection<>)
                ? type.GetGenericArguments()[0]
                : null;
        }
    }
}
