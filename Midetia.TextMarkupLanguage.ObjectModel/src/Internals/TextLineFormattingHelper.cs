/*
 * Turns one TextLine with left, center and right sections into output lines that stay within a
 * maximum width. Format uses a single-adjustment builder when the line is simple and only one
 * section has blocks; otherwise it feeds the sections in turn to a
 * MultipleAdjustmentsResponseBuilder. Every block goes through ProcessTextBlock, which asks the
 * builder how much room is left, splits the block with SplitTextBlock and starts new lines as
 * needed. Wrapping is therefore decided here, while padding and merging are left to the builders.
 */
using System.Diagnostics.CodeAnalysis;
using Midetia.TextMarkupLanguage.ObjectModel.FormattedOutput;
using Midetia.TextMarkupLanguage.ObjectModel.Lines;
using JetBrains.Annotations;

namespace Midetia.TextMarkupLanguage.ObjectModel.Internals
{
    internal class TextLineFormattingHelper
    {
        [NotNull]
        public static FormattedStyledTextBlockLines Format([NotNull] TextLine textLine,
                                                           int lineWidthInRegularSizeUnits)
        {
            // An empty line returns the shared Empty result without creating a builder.
            if (textLine.IsEmpty)
            {
                return FormattedStyledTextBlockLines.Empty;
            }

            // Only a simple line takes the single-adjustment path, which casts every block
            // directly to StyledTextBlock.
            bool isSimpleTextLine =
                (textLine.Left.ContainsOnlyStyledTextBlocks &&
                 textLine.Center.ContainsOnlyStyledTextBlocks &&
                 textLine.Right.ContainsOnlyStyledTextBlocks);

            int leftBlockCount = textLine.Left.Count;
            int centerBlockCount = textLine.Center.Count;

            int rightBlockCount = textLine.Right.Count;
            int totalBlocks = leftBlockCount + centerBlockCount + rightBlockCount;

            if (isSimpleTextLine)
            {
                // simple, single adjustment
                bool isLeftOnly = (leftBlockCount > 0 && (totalBlocks - leftBlockCount == 0));
                bool isCenterOnly = (centerBlockCount > 0 && (totalBlocks - centerBlockCount == 0));
                bool isRightOnly = (rightBlockCount > 0 && (totalBlocks - rightBlockCount == 0));

                // When exactly one section has blocks, a single builder is enough and no merging
                // is needed.
                if (isLeftOnly)
                {
                    FormattedStyledTextBlockLines outputOnlyLeft =
                        FormatSingleAdjustmentLine(textLine.Left,
                                                   lineWidthInRegularSizeUnits,
                                                   SinlgeAdjustmentResponseBuilder.AdjustmentType.Left);

                    return outputOnlyLeft;
                }

                if (isCenterOnly)
                {
                    FormattedStyledTextBlockLines outputOnlyCenter =
                        FormatSingleAdjustmentLine(textLine.Center,
                                                   lineWidthInRegularSizeUnits,
                                                   SinlgeAdjustmentResponseBuilder.AdjustmentType.Center);

                    return outputOnlyCenter;
                }

                if (isRightOnly)
                {
                    FormattedStyledTextBlockLines outputOnlyRight =
                        FormatSingleAdjustmentLine(textLine.Right,
                                                   lineWidthInRegularSizeUnits,
                                                   SinlgeAdjustmentResponseBuilder.AdjustmentType.Right);

                    return outputOnlyRight;
                }

                // more than one adjustment, all of them simple text blocks:
                FormattedStyledTextBlockLines outputLeftCenterRight =
                    FormatMultiAdjustmentLine(textLine.Left,
                                              textLine.Center,
                                              textLine.Right,
                                              lineWidthInRegularSizeUnits);

                return outputLeftCenterRight;
            }

            // complex text line (mix of elements and styled text blocks):
            FormattedStyledTextBlockLines outputComplex =
                FormatMultiAdjustmentLine(textLine.Left,
                                          textLine.Center,
                                          textLine.Right,
                                          lineWidthInRegularSizeUnits);

            return outputComplex;
        }

        [NotNull]
        private static FormattedStyledTextBlockLines FormatSingleAdjustmentLine(
            [NotNull] [ItemNotNull] ReadOnlyTextBlockList textLine,
            int lineWidthInRegularSizeUnits,
            SinlgeAdjustmentResponseBuilder.AdjustmentType adjustmentType)
        {
            // A fresh builder for each call keeps line state from carrying over between text
            // lines.
            var sinlgeAdjustmentResponseBuilder =
                new SinlgeAdjustmentResponseBuilder(lineWidthInRegularSizeUnits, adjustmentType);

            foreach (ITextBlock block in textLine)
            {
                // A direct cast is used because this path is reached only for simple lines.
                var styledTextBlock = (StyledTextBlock)block;
                ProcessTextBlock(sinlgeAdjustmentResponseBuilder, styledTextBlock);
            }

            FormattedStyledTextBlockLines result = sinlgeAdjustmentResponseBuilder.BuildResult();
            return result;
        }

        [NotNull]
        private static FormattedStyledTextBlockLines FormatMultiAdjustmentLine([NotNull] [ItemNotNull] ReadOnlyTextBlockList left,
                                                                               [NotNull] [ItemNotNull] ReadOnlyTextBlockList center,
                                                                               [NotNull] [ItemNotNull] ReadOnlyTextBlockList right,
                                                                               int lineWidthInRegularSizeUnits)
        {
            // Sections are fed in left, center, right order, each after its own StartAdjustment
            // call, so every block ends up in its section's builder; empty sections are never
            // selected and their builders stay empty.
            var multipleAdjustmentsResponseBuilder = new MultipleAdjustmentsResponseBuilder(lineWidthInRegularSizeUnits);

            // Left
            if (left.Count > 0)
            {
                multipleAdjustmentsResponseBuilder.StartAdjustment(
                    SinlgeAdjustmentResponseBuilder.AdjustmentType.Left);

                foreach (ITextBlock block in left)
                {
                    // This path also handles complex lines, so items that are not StyledTextBlock
                    // are skipped rather than cast.
                    var styledTextBlock = block as StyledTextBlock;
                    if (styledTextBlock != null)
                    {
                        ProcessTextBlock(multipleAdjustmentsResponseBuilder, styledTextBlock);
                    }
                }
            }

            // Center
            if (center.Count > 0)
            {
                multipleAdjustmentsResponseBuilder.StartAdjustment(
                    SinlgeAdjustmentResponseBuilder.AdjustmentType.Center);

                foreach (ITextBlock block in center)
                {
                    var styledTextBlock = block as StyledTextBlock;
                    if (styledTextBlock != null)
                    {
                        ProcessTextBlock(multipleAdjustmentsResponseBuilder, styledTextBlock);
                    }
                }
            }

            // Right
            if (right.Count > 0)
            {
                multipleAdjustmentsResponseBuilder.StartAdjustment(
                    SinlgeAdjustmentResponseBuilder.AdjustmentType.Right);

                foreach (ITextBlock block in right)
                {
                    var styledTextBlock = block as StyledTextBlock;
                    if (styledTextBlock != null)
                    {
                        ProcessTextBlock(multipleAdjustmentsResponseBuilder, styledTextBlock);
                    }
                }
            }

            FormattedStyledTextBlockLines result = multipleAdjustmentsResponseBuilder.BuildResult();
            return result;
        }

        /// <summary>
        /// Places one block into the builder, wrapping over as many lines as needed. Example: 10
        /// free units and a character width of 2 give 5 characters, so 'abcdefgh' puts 'abcde' on
        /// this line and 'fgh' on a new line, where it fits and the loop returns.
        /// </summary>
        private static void ProcessTextBlock([NotNull] IResponseBuilder sinlgeAdjustmentResponseBuilder,
                                             [NotNull] StyledTextBlock textBlock)
        {
            StyledTextBlock myTextBlock = textBlock;

            do
            {
                // The incoming text block can be longer than the CurrentLineAvailableCharsInRegularSizeUnits.
                // In those cases, we need to gracefully split the text, and continue the process:
                StyledTextBlock head;
                StyledTextBlock tail;
                // The free room is read again on every pass, because each AddFittingBlock or
                // NewLine changes it.
                SplitTextBlock(sinlgeAdjustmentResponseBuilder.CurrentLineAvailableCharsInRegularSizeUnits, myTextBlock,
                               out head, out tail);

                if (head == null && tail == null)
                {
                    // overkill: only added just in case:
                    return;
                }

                if (head != null && tail == null)
                {
                    // Still plenty of room in current line
                    sinlgeAdjustmentResponseBuilder.AddFittingBlock(head);
                    return;
                }

                if (head != null && tail != null)
                {
                    // more text remaining
                    sinlgeAdjustmentResponseBuilder.AddFittingBlock(head);
                    // The line is closed right after the head, because the head filled all the
                    // room that whole characters could use.
                    sinlgeAdjustmentResponseBuilder.NewLine();
                    myTextBlock = tail;
                    continue;
                }


                // Nothing fits, so a new line is started and the same block is tried again. If a
                // single character is wider than the whole line width, the block is placed as is.
                if (head == null)
                {
                    // Checking for an empty line here is what ends the loop; without it a too-wide
                    // block would keep opening new empty lines.
                    if (sinlgeAdjustmentResponseBuilder.CurrentLineWidthInRegularSizeUnits == 0)
                    {
                        sinlgeAdjustmentResponseBuilder.AddFittingBlock(myTextBlock);
                        return;
                    }

                    // no way out. 
                    // Went out of bounds, going to put these into a NEW line:
                    if (tail != null)
                    {
                        // After NewLine the line width is zero again, so the next pass either fits
                        // at least part of the block or reaches the empty-line case above.
                        sinlgeAdjustmentResponseBuilder.NewLine();
                        myTextBlock = tail;
                    }

                    continue;
                }
            } while (true);
        }

        /// <summary>
        /// Splits input so that head fits in the given width; head null means nothing fits, and
        /// tail null means everything fits.
        /// </summary>
        private static void SplitTextBlock(int widthInRegularSizeUnits,
                                           [NotNull] StyledTextBlock input,
                                           [CanBeNull] out StyledTextBlock head,
                                           [CanBeNull] out StyledTextBlock tail)
        {
            // Integer division counts whole characters only, e.g. 11 units with character width 2
            // give 5; a width of zero or less gives no room.
            int charsAvailable = widthInRegularSizeUnits/input.CharWidthInRegularStyleUnits;
            if (charsAvailable <= 0)
            {
                // no room in this line for this text block. Go into new line
                head = null;
                tail = input;
                return;
            }

            // A block that fits entirely is passed on as the same instance.
            if (charsAvailable >= input.Text.Length)
            {
                // take it all
                head = input;
                tail = null;
                return;
            }

            // Split text block, put first half into head, and other half in tail
            head = new StyledTextBlock(input.Styles, input.Text.Substring(0, charsAvailable));
            tail = new StyledTextBlock(input.Styles, input.Text.Substring(charsAvailable));
        }
    }
}
