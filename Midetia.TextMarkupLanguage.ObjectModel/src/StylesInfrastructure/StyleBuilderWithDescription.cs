/*
 * Pairs a style builder with the description it was registered under; both are required, and null
 * throws. StyleFactory stores one pair per command name.
 */
using System;
using JetBrains.Annotations;

namespace Midetia.TextMarkupLanguage.ObjectModel.StylesInfrastructure
{
    internal class StyleBuilderWithDescription
    {
        public StyleBuilderWithDescription([NotNull] IStyleBuilder builder, [NotNull] IStyleDescription description)
        {
            Builder = builder ?? throw new ArgumentNullException(nameof(builder));
            Description = description ?? throw new ArgumentNullException(nameof(description));
        }

        [NotNull] public IStyleBuilder Builder { get; }

        [NotNull] public IStyleDescription Description { get; }
    }
}
