/*
 * Consumes one fixed-length GS1 element from the start of the remaining code and hands its data to
 * the configured parse action.
 */
using System;

namespace Core.Plu.GS1.Configuration
{
    internal class FixedLengthSectionHandler : ISectionHandler
    {
        private readonly int prefixLength;
        private readonly int dataLength;
        public FixedLengthSectionHandler(int prefixLength, int dataLength)
        {
            this.prefixLength = prefixLength;
            this.dataLength = dataLength;
        }

        public Action<string, CodeContext> ParseAction { get; set; }

        public void OnParseTail(string substr, CodeContext context, out int sectionLength)
        {
            // A tail shorter than AI plus data is invalid; AI 01 with 14 data characters needs at
            // least 16.
            if (substr.Length < prefixLength + dataLength)
                throw new InvalidGs1PluException();
            if (ParseAction != null)
                ParseAction(substr.Substring(prefixLength, dataLength), context);
            sectionLength = prefixLength + dataLength;
        }
    }
}
