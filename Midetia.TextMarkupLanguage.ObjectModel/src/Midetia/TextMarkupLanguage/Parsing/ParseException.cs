using System;

namespace Midetia.TextMarkupLanguage.Parsing
{
    /// <summary>
    /// The markup could not be parsed; the inner exception tells where.
    /// </summary>
    public class ParseException : Exception
    {
        public ParseException(Superpower.ParseException inner) : base(inner.Message, inner)
        {
        }
    }
}
