/*
 * Supplies one shared empty read-only set for each element type, so no new empty set has to be
 * built.
 */
using System.Collections.Generic;

namespace Core.Containers
{
    public static class ReadOnlySetHelper<T>
    {
        #region Static DATA

        public static readonly IReadOnlySet<T> Empty = new ReadOnlyHashSetView<T>(new HashSet<T>());

        #endregion
    }
}
