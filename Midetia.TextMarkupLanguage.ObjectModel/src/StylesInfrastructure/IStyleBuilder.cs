/*
 * Styles are registered through a description, which gives the names a style is known by and
 * whether it is reversible, and a builder, which turns a parsed command token into a style. A
 * style can also be registered by type alone, as long as that type has a parameterless
 * constructor.
 */
using System.Collections.Generic;
using Midetia.TextMarkupLanguage.ObjectModel.Styles;
using Midetia.TextMarkupLanguage.Parsing.Tokens;

namespace Midetia.TextMarkupLanguage.ObjectModel.StylesInfrastructure
{
    internal interface IStyleBuilder
    {
        bool Build(CommandToken commandToken, out IStyle? result, out string? errorOrWarningText);
    }

    internal interface IStyleDescription
    {
        IEnumerable<string> Names { get; }

        bool IsReversible { get; }
    }

    internal interface IStyleFactoryRegisterer
    {
        void AddStyle(IStyleDescription description, IStyleBuilder builder);

        void AddStyle<T>(IStyleDescription description) where T : IStyle, new();
    }
}
