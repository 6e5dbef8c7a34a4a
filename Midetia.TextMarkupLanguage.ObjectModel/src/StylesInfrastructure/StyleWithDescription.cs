/*
 * Pairs a created style with the description of the command that produced it; both are required,
 * and null throws. The constructor parameter named command becomes Style.
 */
using System;
using Midetia.TextMarkupLanguage.ObjectModel.Styles;
using JetBrains.Annotations;

namespace Midetia.TextMarkupLanguage.ObjectModel.StylesInfrastructure
{
    internal class StyleWithDescription
    {
        public StyleWithDescription([NotNull] IStyle command, [NotNull] IStyleDescription description)
        {
            Style = command ?? throw new ArgumentNullException(nameof(command));
            Description = description ?? throw new ArgumentNullException(nameof(description));
        }

        [NotNull] public IStyle Style { get; }

        [NotNull] public IStyleDescription Description { get; }
    }
}
