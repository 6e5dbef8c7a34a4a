namespace Midetia.TextMarkupLanguage.ObjectModel.Lines
{
    /// <summary>
    /// One line of a document.
    /// </summary>
    public interface ILine
    {
        void AcceptVisitor(ILineVisitor lineVisitor);
    }

    public interface ILineVisitor
    {
        void Visit(BarcodeLine line);
        void Visit(BitmapLine line);
        void Visit(PaperCutFullLine line);
        void Visit(PaperCutPartialLine line);
        void Visit(PatternLine line);
        void Visit(TextLine line);
    }

    /// <summary>
    /// A block of a text line.
    /// </summary>
    public interface ITextBlock
    {
    }
}
