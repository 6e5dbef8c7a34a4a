/*
 * Creates the StyleCollection for a text block by wrapping the sequence of next active styles in a
 * read-only list.
 */
using System.Collections.Generic;
using Midetia.TextMarkupLanguage.Collections;
using Midetia.TextMarkupLanguage.ObjectModel.Styles;
using JetBrains.Annotations;

namespace Midetia.TextMarkupLanguage.ObjectModel.Internals
{
    internal static class StylesCreationHelper
    {
        [NotNull]
        [ItemNotNull]
        public static StyleCollection CreateStyleCollection([NotNull] [ItemNotNull] IEnumerable<IStyle> prevActiveStyles,
                                                            [NotNull] [ItemNotNull] IEnumerable<IStyle> nextActiveStyles)
        {
            var result = new StyleCollection(new ReadOnlyList<IStyle>(nextActiveStyles));
            return result;
        }
    }
}
