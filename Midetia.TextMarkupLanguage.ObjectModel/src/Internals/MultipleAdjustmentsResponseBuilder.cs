/*
 * Lays out one text line whose content is split into left, center and right sections, each held by
 * its own SinlgeAdjustmentResponseBuilder with the same line width. Callers pick a section with
 * StartAdjustment, and every later block, line break and width query goes to that section's
 * builder. BuildResult tries to overlay the three sections onto one output line, using the padding
 * each builder recorded for its first line. It falls back to stacking all section lines when a
 * section wrapped or when its padding would overlap text already placed.
 */
using System.Collections.Generic;
using System.Linq;
using Midetia.TextMarkupLanguage.Collections;
using Midetia.TextMarkupLanguage.ObjectModel.FormattedOutput;
using Midetia.TextMarkupLanguage.ObjectModel.Lines;
using JetBrains.Annotations;

namespace Midetia.TextMarkupLanguage.ObjectModel.Internals
{
    internal class MultipleAdjustmentsResponseBuilder : IResponseBuilder
    {
        public MultipleAdjustmentsResponseBuilder(int lineWidthInRegularSizeUnits)
        {
            LineWidthInRegularSizeUnits = lineWidthInRegularSizeUnits;
            // All three builders exist from the start, so BuildResult can read every section; a
            // section that never received blocks or line breaks yields zero lines.
            _leftResponseBuilder = new SinlgeAdjustmentResponseBuilder(lineWidthInRegularSizeUnits,
                                                                       SinlgeAdjustmentResponseBuilder.AdjustmentType.Left);

            _centerResponseBuilder = new SinlgeAdjustmentResponseBuilder(lineWidthInRegularSizeUnits,
                                                                         SinlgeAdjustmentResponseBuilder.AdjustmentType
                                                                                                        .Center);

            _rightResponseBuilder = new SinlgeAdjustmentResponseBuilder(lineWidthInRegularSizeUnits,
                                                                        SinlgeAdjustmentResponseBuilder.AdjustmentType
                                                                                                       .Right);
        }

        /// <summary>
        /// Reports the room left in the selected section only, so each section wraps as if it had
        /// the full line width to itself.
        /// </summary>
        public int CurrentLineAvailableCharsInRegularSizeUnits
        {
            get
            {
                IResponseBuilder currentResponseBuilder = GetResponseBuilder();
                return currentResponseBuilder.CurrentLineAvailableCharsInRegularSizeUnits;
            }
        }

        public int CurrentLineWidthInRegularSizeUnits
        {
            get
            {
                IResponseBuilder currentResponseBuilder = GetResponseBuilder();
                return currentResponseBuilder.CurrentLineWidthInRegularSizeUnits;
            }
        }

        public int LineWidthInRegularSizeUnits { get; }

        /// <summary>
        /// Must be called before the blocks of a section are added; until the first call the field
        /// holds its default value, which is Left.
        /// </summary>
        public void StartAdjustment(SinlgeAdjustmentResponseBuilder.AdjustmentType adjustmentType)
        {
            _adjustmentType = adjustmentType;
        }

        public void AddFittingBlock(StyledTextBlock block)
        {
            IResponseBuilder currentResponseBuilder = GetResponseBuilder();
            currentResponseBuilder.AddFittingBlock(block);
        }

        public void NewLine()
        {
            IResponseBuilder currentResponseBuilder = GetResponseBuilder();
            currentResponseBuilder.NewLine();
        }

        /// <summary>
        /// Merging example with one unit per character and width 20: left 'abc' is kept as is;
        /// center 'hello' was padded by (20-5)/2 = 7, so 4 spaces fill columns 3 to 7 and 'hello'
        /// follows, for width 12; right 'xy' was padded by 18, so 6 more spaces and 'xy' end the
        /// line at 20.
        /// </summary>
        public FormattedStyledTextBlockLines BuildResult()
        {
            FormattedStyledTextBlockLines leftLines = _leftResponseBuilder.BuildResult();
            FormattedStyledTextBlockLines centerLines = _centerResponseBuilder.BuildResult();
            FormattedStyledTextBlockLines rightLines = _rightResponseBuilder.BuildResult();

            // A wrapped section cannot share one output line with the others, so the sections are
            // stacked: all left lines, then center, then right.
            if (leftLines.Lines.Count > 1 || centerLines.Lines.Count > 1 || rightLines.Lines.Count > 1)
            {
                FormattedStyledTextBlockLines result = ConcatenateLines(leftLines, centerLines, rightLines);
                return result;
            }

            // The left section's first line starts the merged line unchanged, because left
            // adjustment never adds padding.
            var finalLine = new List<StyledTextBlock>();
            if (leftLines.Lines.Count > 0)
            {
                foreach (StyledTextBlock leftTextBlock in leftLines.Lines[0].StyledTextBlocks)
                {
                    finalLine.Add(leftTextBlock);
                }
            }

            // Center
            int currentFinalLineStartingIndex = ComputeLineWidthInRegularStyleUnits(finalLine);
            // The merge position is the width already used by finalLine; a section fits only if
            // its recorded padding reaches at least that far.
            if (centerLines.Lines.Count > 0 && centerLines.Lines[0].StyledTextBlocks.Count > 0)
            {
                bool succeeded = TryMergeSectionWithFinalLine(centerLines.Lines[0],
                                                              _centerResponseBuilder.FirstLinePaddingSize,
                                                              currentFinalLineStartingIndex,
                                                              finalLine);

                // The center padding would begin before the left text ends, so the partly built
                // finalLine is dropped and the sections are stacked instead.
                if (!succeeded)
                {
                    FormattedStyledTextBlockLines result = ConcatenateLines(leftLines, centerLines, rightLines);
                    return result;
                }

                // Recomputed so that the right section is tested against the end of the center
                // text, not against the left text.
                currentFinalLineStartingIndex = ComputeLineWidthInRegularStyleUnits(finalLine);
            }

            // Right
            if (rightLines.Lines.Count == 1 && rightLines.Lines[0].StyledTextBlocks.Count > 0)
            {
                // The right section's padding is the whole free width of its line, so it fits
                // whenever the left and center text end no later than the right text begins.
                bool succeeded = TryMergeSectionWithFinalLine(rightLines.Lines[0],
                                                              _rightResponseBuilder.FirstLinePaddingSize,
                                                              currentFinalLineStartingIndex,
                                                              finalLine);

                if (!succeeded)
                {
                    FormattedStyledTextBlockLines result = ConcatenateLines(leftLines, centerLines, rightLines);
                    return result;
                }
            }

            var finalLineReadOnly = new ReadOnlyList<StyledTextBlock>(finalLine);
            var lines = new List<FormattedStyledTextBlockLine>();
            lines.Add(new FormattedStyledTextBlockLine(finalLineReadOnly));

            var output = new FormattedStyledTextBlockLines(new ReadOnlyList<FormattedStyledTextBlockLine>(lines));
            return output;
        }

        [NotNull]
        private IResponseBuilder GetResponseBuilder()
        {
            switch (_adjustmentType)
            {
                case SinlgeAdjustmentResponseBuilder.AdjustmentType.Left:            return _leftResponseBuilder;
                case SinlgeAdjustmentResponseBuilder.AdjustmentType.Center:          return _centerResponseBuilder;
                case SinlgeAdjustmentResponseBuilder.AdjustmentType.Right:           return _rightResponseBuilder;
            }

            return _leftResponseBuilder;
        }

        /// <summary>
        /// Overlays one section's first line onto finalLine at the column given by that section's
        /// first-line padding; it returns false, leaving finalLine unchanged, when that padding is
        /// smaller than the width already used.
        /// </summary>
        private bool TryMergeSectionWithFinalLine([NotNull] FormattedStyledTextBlockLine line,
                                                  int firstBlockPreviousPaddingSize,
                                                  int currentFinalLineStartingIndex,
                                                  [NotNull] [ItemNotNull] List<StyledTextBlock> finalLine)
        {
            string firstBlockText = line.StyledTextBlocks[0].Text;
            int lineLeftAdjustmentCount = firstBlockPreviousPaddingSize;

            // Padding is either folded into the first block's text or stored as a separate
            // all-space block; in the second case the block's length equals the padding, so it
            // carries no content and only the blocks after it are copied.
            bool firstBlockTextIsContent = (firstBlockText.Length != lineLeftAdjustmentCount);
            bool lineStartingIndexIsCompatibleWithCurrentLine = lineLeftAdjustmentCount >=
                                                                currentFinalLineStartingIndex;

            if (lineStartingIndexIsCompatibleWithCurrentLine)
            {
                // Fills the gap between the end of the text so far and the column where this
                // section starts, e.g. padding 7 after width 3 needs 4 spaces.
                int missingSpacesInFinalLine = lineLeftAdjustmentCount - currentFinalLineStartingIndex;
                if (missingSpacesInFinalLine > 0)
                {
                    //
                    // add spaces to fill starting line.
                    //
                    if (finalLine.Count > 0 && finalLine[finalLine.Count - 1].Styles.IsRegularStyleOnly)
                    {
                        StyledTextBlock lastElementInFinalLine = finalLine[finalLine.Count - 1];
                        finalLine[finalLine.Count - 1] = new StyledTextBlock(
                            lastElementInFinalLine.Styles,
                            lastElementInFinalLine.Text.PadRight(lastElementInFinalLine.Text.Length +
                                                                 missingSpacesInFinalLine));
                    }
                    else
                    {
                        finalLine.Add(new StyledTextBlock(StyleCollection.Empty, new string(' ', missingSpacesInFinalLine)));
                    }
                }

                //
                // Add following output of the merged section
                //
                if (firstBlockTextIsContent)
                {
                    // When the styles match, the content is joined to the last block instead of
                    // starting a new one; Substring drops exactly the padding spaces that were put
                    // in front of it.
                    if (finalLine.Count > 0 && finalLine[finalLine.Count - 1].Styles.IsEqualTo(line.StyledTextBlocks[0].Styles))
                    {
                        StyledTextBlock lastElementInFinalLine = finalLine[finalLine.Count - 1];
                        finalLine[finalLine.Count - 1] = new StyledTextBlock(
                            lastElementInFinalLine.Styles,
                            lastElementInFinalLine.Text + line.StyledTextBlocks[0].Text.Substring(
                                firstBlockPreviousPaddingSize));
                    }
                    else
                    {
                        finalLine.Add(new StyledTextBlock(
                            line.StyledTextBlocks[0].Styles,
                            line.StyledTextBlocks[0].Text.Substring(firstBlockPreviousPaddingSize)));
                    }
                }

                // Blocks after the first are copied unchanged, since padding only ever changes the
                // first block of a line.
                for (int i = 1; i < line.StyledTextBlocks.Count; i++)
                {
                    finalLine.Add(line.StyledTextBlocks[i]);
                }

                return true;
            }

            return false;
        }

        [Pure]
        private static int ComputeLineWidthInRegularStyleUnits([NotNull] [ItemNotNull] IEnumerable<StyledTextBlock> line)
        {
            int result = 0;
            foreach (StyledTextBlock textBlock in line)
            {
                result += textBlock.TextWidthInRegularStyleUnits;
            }

            return result;
        }

        [NotNull]
        [Pure]
        private static FormattedStyledTextBlockLines ConcatenateLines([NotNull] FormattedStyledTextBlockLines left,
                                                                      [NotNull] FormattedStyledTextBlockLines center,
                                                                      [NotNull] FormattedStyledTextBlockLines right)
        {
            // Each section keeps its own line order inside the combined result.
            IEnumerable<FormattedStyledTextBlockLine> lines = left.Lines.Concat(center.Lines.Concat(right.Lines));

            var concatenatedLines = new FormattedStyledTextBlockLines(new ReadOnlyList<FormattedStyledTextBlockLine>(lines));
            return concatenatedLines;
        }

        private SinlgeAdjustmentResponseBuilder.AdjustmentType _adjustmentType;
        [NotNull]
        private readonly SinlgeAdjustmentResponseBuilder _leftResponseBuilder;
        [NotNull]
        private readonly SinlgeAdjustmentResponseBuilder _centerResponseBuilder;
        [NotNull]
        private readonly SinlgeAdjustmentResponseBuilder _rightResponseBuilder;
    }
}
