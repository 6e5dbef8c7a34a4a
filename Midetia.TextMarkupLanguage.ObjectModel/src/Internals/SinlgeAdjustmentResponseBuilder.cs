/*
 * Builds the output lines for one adjustment. Blocks are collected into the current line while the
 * width used is tracked, and each NewLine pads the finished line on the left for center or right
 * adjustment before storing it. BuildResult flushes a pending partial line and returns every
 * stored line, and the padding given to the first line is kept in FirstLinePaddingSize for the
 * multi-section merge.
 */
using System.Collections.Generic;
using Midetia.TextMarkupLanguage.Collections;
using Midetia.TextMarkupLanguage.ObjectModel.FormattedOutput;
using Midetia.TextMarkupLanguage.ObjectModel.Lines;
using JetBrains.Annotations;

namespace Midetia.TextMarkupLanguage.ObjectModel.Internals
{
    internal class SinlgeAdjustmentResponseBuilder : IResponseBuilder
    {
        public enum AdjustmentType
        {
            Left,
            Center,
            Right
        }

        public SinlgeAdjustmentResponseBuilder(int lineWidthInRegularSizeUnits,
                                               AdjustmentType adjustmentType)
        {
            _currentAdjustmentType = adjustmentType;
            LineWidthInRegularSizeUnits = lineWidthInRegularSizeUnits;
        }

        public int LineWidthInRegularSizeUnits { get; }
        public int CurrentLineWidthInRegularSizeUnits { get; private set; }
        /// <summary>
        /// Stays 0 when the first line got no padding, as with left adjustment or a line that is
        /// already full.
        /// </summary>
        internal int FirstLinePaddingSize { get; private set; }

        public int CurrentLineAvailableCharsInRegularSizeUnits
        {
            get { return LineWidthInRegularSizeUnits - CurrentLineWidthInRegularSizeUnits; }
        }

        /// <summary>
        /// Does not check the fit; callers split blocks first using
        /// CurrentLineAvailableCharsInRegularSizeUnits.
        /// </summary>
        public void AddFittingBlock(StyledTextBlock block)
        {
            CurrentLineWidthInRegularSizeUnits += block.TextWidthInRegularStyleUnits;
            _currentLineBlocks.Add(block);
        }

        public void NewLine()
        {
            // Padding uses the width still counted for this line, so it must run before that width
            // is reset below.
            AdjustCurrentLine();

            // A NewLine with no pending blocks still stores an empty line.
            _lines.Add(new FormattedStyledTextBlockLine(new ReadOnlyList<StyledTextBlock>(_currentLineBlocks)));
            _currentLineBlocks = new List<StyledTextBlock>();
            CurrentLineWidthInRegularSizeUnits = 0;
        }

        public FormattedStyledTextBlockLines BuildResult()
        {
            // Only a non-empty pending line is flushed, so a trailing NewLine does not add another
            // empty line.
            if (_currentLineBlocks.Count > 0)
            {
                NewLine();
            }

            var result = new FormattedStyledTextBlockLines(new ReadOnlyList<FormattedStyledTextBlockLine>(_lines));
            return result;
        }

        private void AdjustCurrentLine()
        {
            if (_currentLineBlocks.Count == 0)
            {
                return;
            }

            if (_currentAdjustmentType == AdjustmentType.Left)
            {
                return;
            }

            if (_currentAdjustmentType == AdjustmentType.Center)
            {
                AdjustToCenterCurrentLine();
            }

            if (_currentAdjustmentType == AdjustmentType.Right)
            {
                AdjustToRightCurrentLine();
            }
        }

        private void AdjustToCenterCurrentLine()
        {
            // Integer halving leaves the odd unit on the right, e.g. 15 free units give 7 spaces
            // of left padding.
            int halfCharsAvailable = CurrentLineAvailableCharsInRegularSizeUnits/2;
            if (halfCharsAvailable > 0)
            {
                PadLeftCurrentLine(halfCharsAvailable);
            }
        }

        private void AdjustToRightCurrentLine()
        {
            PadLeftCurrentLine(CurrentLineAvailableCharsInRegularSizeUnits);
        }

        private void PadLeftCurrentLine(int spaces)
        {
            if (spaces <= 0)
            {
                return;
            }

            if (_currentLineBlocks.Count < 1)
            {
                return;
            }

            // Only the first stored line records its padding; later lines are padded but their
            // padding is not kept.
            if (_lines.Count == 0)
            {
                FirstLinePaddingSize = spaces;
            }

            StyledTextBlock lineStart = _currentLineBlocks[0];
            if (lineStart == null)
            {
                return;
            }

            // A regular-style first block gets the spaces put in front of its own text; any other
            // block gets a separate space block with empty styles inserted before it, so the
            // spaces carry no style.
            if (lineStart.Styles.IsRegularStyleOnly)
            {
                StyleCollection color = lineStart.Styles;
                string data = lineStart.Text;

                _currentLineBlocks[0] = new StyledTextBlock(color, data.PadLeft(spaces + data.Length));
            }
            else
            {
                _currentLineBlocks.Insert(0, new StyledTextBlock(StyleCollection.Empty, new string(' ', spaces)));
            }
        }

        private readonly AdjustmentType _currentAdjustmentType;

        [NotNull]
        [ItemNotNull]
        private List<StyledTextBlock> _currentLineBlocks = new List<StyledTextBlock>();

        [NotNull]
        [ItemNotNull]
        private readonly List<FormattedStyledTextBlockLine> _lines = new List<FormattedStyledTextBlockLine>();
    }
}
