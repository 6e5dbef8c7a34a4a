/*
 * Checks the markup pipeline end to end: text is parsed, built into a document, and each line is
 * formatted to a paper width in columns. Every resulting row is then flattened to a string in
 * which a leading "*" marks a block with non-regular styles.
 */
using System.Linq;
using Midetia.TextMarkupLanguage.ObjectModel;
using Midetia.TextMarkupLanguage.ObjectModel.FormattedOutput;
using Midetia.TextMarkupLanguage.ObjectModel.Styles;
using Midetia.TextMarkupLanguage.Parsing;
using Xunit;

namespace Core.Data.Tests
{
    public class MarkupTests
    {
        static string[] Format(string markup, int width)
        {
            Document document = new ObjectModelBuilder().Build(Parser.ParseText(markup));
            // Each document line is formatted on its own and may give several rows, so SelectMany
            // flattens them, in order, into one array.
            return document.Lines.Cast<IFormattableTextLine>()
                .SelectMany(line => line.Format(width).Lines)
                .Select(row => string.Concat(row.StyledTextBlocks.Select(b => (b.Styles.IsRegularStyleOnly ? "" : "*") + b.Text)))
                .ToArray();
        }

        [Fact]
        public void MarkupIsFormattedToThePaperWidthWithItsStyles()
        {
            // At width 10, centring the four-character SHOP leaves (10 - 4) / 2 = 3 regular spaces
            // before the bold block. Right alignment pads Milk with two spaces, so Milk plus 2.49
            // fills the 10 columns.
            Assert.Equal(new[] { "   *SHOP", "Milk  2.49", "*TOTAL", "*ab-ab" },
                Format("([center,b])SHOP\nMilk([right])2.49\n([size-dw])TOTAL\n([size-d, pattern-line pattern='ab-'])", 10));
        }

        [Fact]
        public void TextWiderThanThePaperWrapsAndDoubleWidthCountsTwice()
        {
            Assert.Equal(new[] { "abcdefgh", "ij", "*abcd", "*ef" }, Format("abcdefghij\n([size-dw])abcdef", 8));
            // A character wider than the paper is put on a line of its own as it is.
            Assert.Equal(new[] { "*ab" }, Format("([size-dw])ab", 1));
            // A style given twice is active once, so one "!" switches it off.
            Assert.Equal(new[] { "*a*bc" }, Format("([b])a([b])b([!b])c", 8));
        }

        [Fact]
        public void UnclosedCommandIsAParseError()
        {
            // ToList enumerates every parsed item, so an error met anywhere in the text is thrown
            // inside the asserted lambda.
            Assert.Throws<ParseException>(() => Parser.ParseText("([bold x=])text").ToList());
        }
    }
}
