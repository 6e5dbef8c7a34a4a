/*
 * Holds the lines that make up a parsed document; only code in the same assembly can create one,
 * and a null line list is rejected.
 */
using System;
using Midetia.TextMarkupLanguage.Collections;
using Midetia.TextMarkupLanguage.ObjectModel.Lines;
using JetBrains.Annotations;

namespace Midetia.TextMarkupLanguage.ObjectModel
{
    public class Document
    {
        internal Document([NotNull] ReadOnlyList<ILine> lines)
            => Lines = lines ?? throw new ArgumentNullException(nameof(lines));

        [NotNull] public ReadOnlyList<ILine> Lines { get; }
    }
}
