/*
 * Turns a markup string into one flat, lazily built sequence of tokens using Superpower character
 * parsers rather than a tokenizer. Plain text becomes TextToken and NewLineToken values, and each
 * "([ ... ])" section becomes one CommandToken per comma-separated command, each with optional
 * quoted parameters. The Document parser reads optional leading text, then any number of command
 * sections, each followed by optional text, and it must consume the whole input. ParseText is the
 * entry point: it returns an empty sequence for null or empty input and rethrows Superpower
 * failures as ParseException.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Midetia.TextMarkupLanguage.Parsing.Tokens;
using JetBrains.Annotations;
using Superpower;
using Superpower.Parsers;
using Token = Midetia.TextMarkupLanguage.Parsing.Tokens.Token;
using Superpower.Model;

namespace Midetia.TextMarkupLanguage.Parsing
{
    internal class Parser
    {
        #region Basic Elements

        // Tokenizers - overview
        // This parser was created intentionally not utilising Superpower's Tokenizers.
        // Reason: Superpower deliberately removes whitespace from nontextual elements,
        // which means command arguments written like this:
        // [cmd id = 'value'] content
        // would be without a space after '=' sign - forcefully compacted by Tokenizer.
        //
        // There's no way to use tokenizer, while still being sure that the space has not be eaten away (yet).
        // thus, implemented tokenization on character level - lacking grammar analysis.


        private static readonly TextParser<char> DoubleQuote =
            Character.EqualTo('"');

        private static readonly TextParser<char> SingleQuote =
            Character.EqualTo('\'');

        private static readonly TextParser<char> Backslash =
            Character.EqualTo('\\');

        private static readonly TextParser<char> CommandSeparator =
            Character.EqualTo(',');

        /// <summary>
        /// After the first character, identifiers also accept '-', '_' and '!', so "a!b" is valid;
        /// the "letter or digit" text only appears in error messages.
        /// </summary>
        private static readonly TextParser<char> CharInIdentifier =
            Character.Matching(c => IsCharValidForIdentifier(c), "letter or digit");

        private static bool IsCharValidForIdentifier(char c)
        {
            return char.IsLetterOrDigit(c) || c == '-' || c == '_' || c == '!';
        }

        /// <summary>
        /// The first character after an optional '!' must be a letter, and the '!' is kept as a
        /// prefix, so "!bold-2" yields "!bold-2" while "2x" or "-x" fails.
        /// </summary>
        private static readonly TextParser<string> Identifier =
            from negation in Character.EqualTo('!').Optional()
            from first in Character.Letter
            from rest in CharInIdentifier.Many()
            select negation.HasValue ? "!" + first + new string(rest) : first + new string(rest);



        private static readonly TextParser<char> TextWithoutDoubleQuote =
            Character.ExceptIn('"');

        private static readonly TextParser<char> TextWithoutSingleQuote =
            Character.ExceptIn('\'');

        /// <summary>
        /// The backslash and the character after it are consumed together, so an escaped quote
        /// never closes a string.
        /// </summary>
        private static readonly TextParser<char> EscapeBackslashPair =
            Backslash.IgnoreThen(Character.AnyChar.Select(ConvertToSpecialCharacter));

        /// <summary>
        /// Only b, f, n, r and t are translated; any other character comes back unchanged, so "\'"
        /// gives "'" and "\\" gives a single backslash.
        /// </summary>
        private static char ConvertToSpecialCharacter(char c)
        {
            switch (c)
            {
                case 'b':
                {
                    return '\b';
                }
                case 'f':
                {
                    return '\f';
                }
                case 'n':
                {
                    return '\n';
                }
                case 'r':
                {
                    return '\r';
                }
                case 't':
                {
                    return '\t';
                }
                default:
                {
                    return c;
                }
            }
        }

        /// <summary>
        /// Escapes are tried before plain characters; only '"' is excluded, so a quoted value may
        /// contain line breaks.
        /// </summary>
        private static readonly TextParser<string> DoubleQuotedString =
            from open in DoubleQuote
            from text in EscapeBackslashPair.Or(TextWithoutDoubleQuote).Many()
            from close in DoubleQuote
            select new string(text);

        private static readonly TextParser<string> SingleQuotedString =
            from open in SingleQuote
            from text in EscapeBackslashPair.Or(TextWithoutSingleQuote).Many()
            from close in SingleQuote
            select new string(text);

        private static readonly TextParser<char> CommandEnd =
            Character.EqualTo(']').IgnoreThen(Character.EqualTo(')'));

        /// <summary>
        /// Parse.Not rejects "([])" without consuming it, so an empty section is not a command
        /// start and stays in the text as literal characters.
        /// </summary>
        private static readonly TextParser<Unit> CommandStart =
            Character.EqualTo('(')
                .IgnoreThen(Character.EqualTo('['))
                .IgnoreThen(Parse.Not(CommandEnd));


        #endregion

        #region Arguments

        /// <summary>
        /// Token() lets whitespace surround '=', so `id = 'value'` parses to ("id", "value"); an
        /// unquoted value fails.
        /// </summary>
        private static readonly TextParser<KeyValuePair<string, string>> ParameterExpression =
            from id in Identifier
            from colon in Character.EqualTo('=').Token()
            from str in DoubleQuotedString.Or(SingleQuotedString)
            select new KeyValuePair<string, string>(id, str);

        /// <summary>
        /// Duplicate keys are not merged; every pair stays in the array in source order.
        /// </summary>
        private static readonly TextParser<KeyValuePair<string, string>[]> ParameterList =
            ParameterExpression.Token().Many();

        #endregion

        #region Text and Command

        /// <summary>
        /// Splits a run of characters into text and newline tokens, treating "\r\n", a lone "\n"
        /// and a lone "\r" each as one newline. For example, "a\r\nb" gives Text("a"), NewLine,
        /// Text("b"), and "\r\r" gives two NewLines.
        /// </summary>
        private static IEnumerable<Token> ProcessTextWithNewLines([NotNull] IEnumerable<char> chars)
        {
            // Set when a '\r' has been seen but not yet emitted, because the next character
            // decides whether it pairs with a '\n'.
            bool newlinePending = false;
            var text = new StringBuilder(capacity: 80);

            foreach (char c in chars)
            {
                if (c == '\r')
                {
                    // A second '\r' in a row means the earlier one stood alone, so it is emitted
                    // before this one becomes pending.
                    if (newlinePending)
                    {
                        if (text.Length > 0)
                        {
                            yield return new TextToken(text.ToString());
                        }
                        // Resetting the length reuses the same buffer for the next text segment.
                        text.Length = 0;
                        yield return new NewLineToken();
                    }
                    newlinePending = true;
                }
                else if (c == '\n')
                {
                    if (text.Length > 0)
                    {
                        yield return new TextToken(text.ToString());
                    }
                    text.Length = 0;
                    yield return new NewLineToken();
                    newlinePending = false;
                }
                else // any other character (non-newline)
                {
                    // A pending '\r' followed by ordinary text counts as one newline by itself.
                    if (newlinePending)
                    {
                        if (text.Length > 0)
                        {
                            yield return new TextToken(text.ToString());
                        }
                        text.Length = 0;
                        yield return new NewLineToken();
                        newlinePending = false;
                    }

                    text.Append(c);
                }
            }

            // end of text

            if (text.Length > 0)
            {
                yield return new TextToken(text.ToString());
            }

            if (newlinePending)
            {
                yield return new NewLineToken();
            }

        }

        /// <summary>
        /// Consumes characters one at a time until a real command start or the end of input; zero
        /// characters gives an empty array, which produces no tokens.
        /// </summary>
        private static readonly TextParser<IEnumerable<Token>> TemplateText =
            Parse.Not(CommandStart)
                .IgnoreThen(Character.AnyChar)
                .Many()
                .Select(ProcessTextWithNewLines);



        /// <summary>
        /// An empty parameter list is passed as null, so "([bold])" gives CommandToken("bold",
        /// null).
        /// </summary>
        private static readonly TextParser<Token> SingleCommandBody =
            from name in Identifier.Token()
            from parameters in ParameterList.OptionalOrDefault()
            select (parameters != null && parameters.Length > 0) ? (Token)new CommandToken(name, parameters) : new CommandToken(name, null);

        /// <summary>
        /// "([a, b x='1'])" yields two CommandTokens; whitespace around names and parameters is
        /// skipped by their Token() wrappers.
        /// </summary>
        private static readonly TextParser<Token[]> CommandsSection =
            from commandBody in CommandStart.IgnoreThen(SingleCommandBody.AtLeastOnceDelimitedBy(CommandSeparator))
            from endTags in CommandEnd
            select commandBody;


        /// <summary>
        /// Command tokens come first, then any trailing text tokens; text is null when
        /// OptionalOrDefault found nothing.
        /// </summary>
        [NotNull]
        private static IEnumerable<Token> AddElementAtEnd([NotNull] IEnumerable<Token> commandSection,
            [CanBeNull] IEnumerable<Token> text)
        {
            foreach (Token token in commandSection)
            {
                yield return token;
            }
            if (text != null)
            {
                foreach (Token token in text)
                {
                    yield return token;
                }
            }
        }

        private static readonly TextParser<IEnumerable<Token>> CommandWithText =
            from commandSection in CommandsSection
            from text in TemplateText.OptionalOrDefault()
            select AddElementAtEnd(commandSection, text);


        [NotNull]
        private static IEnumerable<Token> AddElementAtBeginning([CanBeNull] IEnumerable<Token> text,
            [NotNull] IEnumerable<Token> commandSection)
        {
            if (text != null)
            {
                foreach (Token token in text)
                {
                    yield return token;
                }
            }
            foreach (Token token in commandSection)
            {
                yield return token;
            }
        }

        /// <summary>
        /// Concatenates the per-section sequences in order without buffering them.
        /// </summary>
        [NotNull]
        private static IEnumerable<Token> FlattenElements(
            [NotNull] [ItemNotNull] IEnumerable<IEnumerable<Token>> commandWithText)
        {
            foreach (IEnumerable<Token> x in commandWithText)
            {
                foreach (Token y in x)
                {
                    yield return y;
                }
            }
        }

        #endregion

        #region Document

        /// <summary>
        /// AtEnd requires all input to be consumed, so an unclosed section such as "([a" makes the
        /// whole parse fail instead of being treated as text.
        /// </summary>
        internal static readonly TextParser<IEnumerable<Token>> Document =
            from text in TemplateText.OptionalOrDefault()
            from commandWithText in CommandWithText.Many().AtEnd()
            select AddElementAtBeginning(text, FlattenElements(commandWithText));

        #endregion

        [NotNull]
        public static IEnumerable<Token> ParseText([CanBeNull] string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return Enumerable.Empty<Token>();
            }

            try
            {
                // The ?? guard still returns an empty sequence if the parser produces null.
                return Document.Parse(text) ?? Enumerable.Empty<Token>();
            }
            catch(Superpower.ParseException e)
            {
                // The Superpower exception is passed to the project's ParseException, so callers
                // only need to handle one exception type.
                throw new ParseException(e);
            }
        }

    }
}
