using Midetia.TextMarkupLanguage.ObjectModel.Lines;

namespace Midetia.TextMarkupLanguage.ObjectModel.Internals
{
    /// <summary>
    /// Collects the blocks that fit the current output line and starts new lines.
    /// </summary>
    internal interface IResponseBuilder
    {
        int CurrentLineAvailableCharsInRegularSizeUnits { get; }

        int CurrentLineWidthInRegularSizeUnits { get; }

        void AddFittingBlock(StyledTextBlock block);

        void NewLine();
    }
}
