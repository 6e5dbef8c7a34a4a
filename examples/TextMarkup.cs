using System;
using System.IO;
using System.Linq;
using Midetia.TextMarkupLanguage.ObjectModel;
using Midetia.TextMarkupLanguage.ObjectModel.FormattedOutput;
using Midetia.TextMarkupLanguage.ObjectModel.Lines;
using Midetia.TextMarkupLanguage.Parsing;

namespace Examples
{
    // textmarkup <file> [width]: reads receipt markup, builds its document of lines and prints each text line
    // formatted to the paper width (default 42), one row per output line, blocks as [styles|text].
    static class TextMarkup
    {
        public static int Run(string[] args)
        {
            int width = args.Length > 1 ? int.Parse(args[1]) : 42;
            Document document = new ObjectModelBuilder().Build(Parser.ParseText(File.ReadAllText(args[0])));
            foreach (ILine line in document.Lines)
            {
                var formattable = line as IFormattableTextLine;
                if (formattable == null)
                {
                    Console.WriteLine("<{0}>", line.GetType().Name);
                    continue;
                }
                foreach (FormattedStyledTextBlockLine row in formattable.Format(width).Lines)
                    Console.WriteLine(string.Concat(row.StyledTextBlocks.Select(b =>
                        "[" + string.Join(",", b.Styles.Select(s => s.GetType().Name)) + "|" + b.Text + "]")));
            }
            return 0;
        }
    }
}
