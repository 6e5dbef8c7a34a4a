/*
 * Defines the token kinds that feed the object model builder. CommandToken carries a required name
 * and its parameters wrapped in a ParameterCollection, TextToken carries a run of text, and
 * NewLineToken marks a line break. Token has only a protected constructor, so tokens exist only as
 * one of its subclasses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Midetia.TextMarkupLanguage.Collections;
using JetBrains.Annotations;
using Superpower;

namespace Midetia.TextMarkupLanguage.Parsing.Tokens
{
    public class CommandToken : Token
    {
        public CommandToken([NotNull] string name, [CanBeNull] IEnumerable<KeyValuePair<string, string>> parameters)
        {
            // A null name throws at once, while null parameters are passed on to
            // ParameterCollection unchanged.
            Name = name ?? throw new ArgumentNullException(nameof(name));
            Parameters = new ParameterCollection(parameters);
        }

        [NotNull] public string Name { get; }

        [NotNull] public ParameterCollection Parameters { get; }
    }

    public class NewLineToken : Token
    {
    }

    public class TextToken : Token
    {
        internal TextToken([NotNull] string text)
            => Text = text;

        [NotNull] public string Text { get; }

        /// <summary>
        /// Returns the raw text, so a TextToken prints as its content.
        /// </summary>
        public override string ToString()
            => Text;
    }

    public abstract class Token
    {
        protected Token()
        {
        }
    }
}
