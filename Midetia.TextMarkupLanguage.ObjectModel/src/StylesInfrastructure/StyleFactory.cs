/*
 * Maps command names to style builders and turns command tokens into style objects. The
 * constructor registers the built-in emphasis and font-size styles under every name in each
 * description, so "b" and "bold" reach the same builder and description. TryCreateStyle looks up
 * the token's name, lets the builder read the token, and pairs the new style with its description.
 */
using System.Collections.Generic;
using Midetia.TextMarkupLanguage.ObjectModel.Styles;
using Midetia.TextMarkupLanguage.Parsing.Tokens;
using JetBrains.Annotations;

namespace Midetia.TextMarkupLanguage.ObjectModel.StylesInfrastructure
{
    /// <summary>
    ///     Responsible for creation of a style object from a command token.
    /// </summary>
    internal class StyleFactory : IStyleFactoryRegisterer
    {
        /// <summary>
        /// Keys use the default ordinal comparer, so lookups are case-sensitive; 64 is only the
        /// starting capacity.
        /// </summary>
        [NotNull]
        readonly Dictionary<string, StyleBuilderWithDescription> _commandBuilders =
            new Dictionary<string, StyleBuilderWithDescription>(64);

        public StyleFactory()
        {
            // Emphasis styles are marked reversible and font sizes are not; only size-s uses a
            // builder that reads parameters.
            AddStyle<Bold>(new DefaultStyleDescription(true, "bold", "b"));
            AddStyle<Italic>(new DefaultStyleDescription(true, "italic", "i"));
            AddStyle<Underline>(new DefaultStyleDescription(true, "underline", "und"));
            AddStyle<Negative>(new DefaultStyleDescription(true, "negative", "neg"));

            AddStyle<FontSizeRegular>(new DefaultStyleDescription(false, "size-r"));
            AddStyle<FontSizeDouble>(new DefaultStyleDescription(false, "size-d"));
            AddStyle<FontSizeDoubleWidth>(new DefaultStyleDescription(false, "size-dw"));
            AddStyle<FontSizeDoubleHeight>(new DefaultStyleDescription(false, "size-dh"));
            AddStyle(new DefaultStyleDescription(false, "size-s"), new FontSizeCustomScaleStyleBuilder());
        }

        public void AddStyle(IStyleDescription description, IStyleBuilder builder)
        {
            // Dictionary.Add throws ArgumentException on a name already registered, leaving the
            // names added before it in place.
            foreach (string name in description.Names)
            {
                _commandBuilders.Add(name, new StyleBuilderWithDescription(builder, description));
            }
        }

        public void AddStyle<T>(IStyleDescription description) where T : IStyle, new()
        {
            AddStyle(description, new DefaultStyleBuilder<T>());
        }

        /// <summary>
        ///     Tries to produce a style object from a command token.
        /// </summary>
        /// <param name="commandToken">Command from which to create style object</param>
        /// <param name="result">Result to return. Null if TryCreateStyle returns false.</param>
        /// <returns>
        ///     True if style was created, false otherwise.
        /// </returns>
        [Pure]
        [ContractAnnotation("=>true,result:notnull; =>false, result:null")]
        public bool TryCreateStyle([NotNull] CommandToken commandToken,
                                   out StyleWithDescription? result)
        {
            result = null;
            // Succeeds only when the name is registered and the builder succeeds; the builder's
            // message is discarded. A builder that returns true with a null style makes the
            // StyleWithDescription constructor throw.
            if (_commandBuilders.TryGetValue(commandToken.Name, out StyleBuilderWithDescription? builderWithDescription)
            && builderWithDescription.Builder.Build(commandToken, out IStyle? style, out string? _))
            {
                result = new StyleWithDescription(style, builderWithDescription.Description);
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
