using Superpower;
using Superpower.Parsers;

namespace Midetia.TextMarkupLanguage.Parsing
{
    internal static class ParserExtensions
    {
        /// <summary>
        /// The parser with any whitespace before and after it skipped.
        /// </summary>
        public static TextParser<T> Token<T>(this TextParser<T> parser)
            => from leading in Character.WhiteSpace.Many()
               from item in parser
               from trailing in Character.WhiteSpace.Many()
               select item;
    }
}
