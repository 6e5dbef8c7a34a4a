/*
 * Stand-in for Spring.NET's Spring.Core.TypeResolution.TypeRegistry (Spring.NET is not served):
 * type aliases that expressions name in T(Alias).
 */
using System;
using System.Collections.Generic;

namespace Spring.Core.TypeResolution
{
    public static class TypeRegistry
    {
        /// <summary>
        /// Starts empty, unlike Spring.NET, which preregisters built-in aliases such as int and
        /// string.
        /// </summary>
        private static readonly Dictionary<string, Type> Aliases = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);

        public static void RegisterType(string alias, Type type)
        {
            lock (Aliases)
                Aliases[alias] = type;
        }

        public static Type ResolveType(string alias)
        {
            lock (Aliases)
            {
                Type type;
                if (Aliases.TryGetValue(alias, out type))
                    return type;
            }
            return Type.GetType(alias, true);
        }
    }
}
