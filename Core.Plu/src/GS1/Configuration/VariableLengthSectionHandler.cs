/*
 * Consumes a variable-length GS1 element that runs to the next Config.SplitChar or to the end of
 * the code. It trims or fixes the data length by the configured limits and passes the data to the
 * parse action.
 */
using System;

namespace Core.Plu.GS1.Configuration
{
    internal class VariableLengthSectionHandler : ISectionHandler
    {
        private readonly int prefixLength;

        public VariableLengthSectionHandler(int prefixLength)
        {
            this.prefixLength = prefixLength;
        }

        public Action<string, CodeContext> ParseAction { get; set; }
        public int? MinLength { get; set; }
        public int? MaxLength { get; set; }
        public int? ExactLength { get; set; }

        public void OnParseTail(string substr, CodeContext context, out int sectionLength)
        {
            sectionLength = substr.IndexOf(Config.SplitChar);
            if (sectionLength < 0)
                sectionLength = substr.Length;
            // With AI 10 and tail 10ABC followed by the split character, the section is 5 and the
            // data 3. Characters past MaxLength are still consumed but not passed on.
            var dataLength = sectionLength - prefixLength;
            if (MaxLength != null)
                if (dataLength > MaxLength.Value)
                    dataLength = MaxLength.Value;
            if (ExactLength != null)
                if (dataLength != ExactLength.Value)
                    dataLength = ExactLength.Value;

            
            // Fails when ExactLength asks for more data than the section holds.
            if (sectionLength < prefixLength + dataLength)
                throw new InvalidGs1PluException();
            if (MinLength != null)
                if (dataLength < MinLength.Value)
                    throw new InvalidGs1PluException();


            if (ParseAction != null)
                ParseAction(substr.Substring(prefixLength, dataLength), context);
        }
    }
}
