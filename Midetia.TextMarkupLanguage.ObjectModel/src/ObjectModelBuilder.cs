/*
 * Turns a flat token stream into a Document of lines. Text tokens build up one pending block,
 * command tokens flush that block and are tried as a whole-line command, then a layout command,
 * then a style command, and newline tokens close the current text line. Each finished block goes
 * into a left, center or right list chosen by the current alignment, and a TextLine is built from
 * the three lists when a line ends. InternalState records whether text is pending, or whether a
 * whole-line command has just added a line so that the newline after it adds no empty line.
 */
using System.Collections.Generic;
using Midetia.TextMarkupLanguage.Collections;
using Midetia.TextMarkupLanguage.ObjectModel.Internals;
using Midetia.TextMarkupLanguage.ObjectModel.Lines;
using Midetia.TextMarkupLanguage.ObjectModel.StylesInfrastructure;
using Midetia.TextMarkupLanguage.Parsing.Tokens;
using JetBrains.Annotations;
using Superpower.Parsers;
using Token = Midetia.TextMarkupLanguage.Parsing.Tokens.Token;

namespace Midetia.TextMarkupLanguage.ObjectModel
{
    internal class ObjectModelBuilder
    {
        /// <summary>
        /// Picks which of the three block lists the next finished block joins; reset to Left after
        /// every text line.
        /// </summary>
        enum InternalLineAlignment
        {
            Left,
            Center,
            Right
        }

        /// <summary>
        /// NoTextData means nothing is pending; NoTextDataProducedFullLine means a whole-line
        /// command just added a line, so the next newline adds nothing; TextDataAvailable means
        /// text arrived since the last line was closed.
        /// </summary>
        enum InternalState
        {
            NoTextData,
            NoTextDataProducedFullLine,
            TextDataAvailable
        }

        /// <summary>
        /// Styles active for the current block; cleared whenever a line is added, so styles never
        /// carry over to the next line.
        /// </summary>
        [NotNull] readonly StylesContextHelper _currentTextBlockStyles = new StylesContextHelper();

        /// <summary>
        /// Finished blocks of the line being built, one list per alignment; emptied after each
        /// TextLine is made.
        /// </summary>
        [NotNull] [ItemNotNull] readonly List<ITextBlock> _currentLineLeftTextBlocks = new List<ITextBlock>();
        [NotNull] [ItemNotNull] readonly List<ITextBlock> _currentLineCenterTextBlocks = new List<ITextBlock>();
        [NotNull] [ItemNotNull] readonly List<ITextBlock> _currentLineRightTextBlocks = new List<ITextBlock>();

        [NotNull] [ItemNotNull] readonly List<ILine> _lines = new List<ILine>();

        [NotNull] readonly StyleFactory _styleFactory = new StyleFactory();

        InternalState _internalState;

        /// <summary>
        /// Text gathered since the last flush; null means no block is pending, while an empty
        /// string still produces a block.
        /// </summary>
        [CanBeNull] string _currentTextBlockText;
        InternalLineAlignment _currentLineAlignment = InternalLineAlignment.Left;

        /// <summary>
        /// Passes each token to its handler in order; any other Token subclass is skipped. Example:
        /// Text "a", Command "right", Text "b", NewLine gives one TextLine with "a" on the left and
        /// "b" on the right, if LineFactory does not claim "right". After a trailing newline the
        /// state is NoTextData, so the end check below adds no extra line.
        /// </summary>
        [NotNull]
        public Document Build([NotNull] IEnumerable<Token> tokens)
        {
            foreach (Token token in tokens)
            {
                switch (token)
                {
                    case TextToken textToken:
                        ProcessTextToken(textToken);
                        break;

                    case CommandToken commandToken:
                        ProcessCommandToken(commandToken);
                        break;

                    case NewLineToken _:
                        ProcessNewLineToken();
                        break;
                }
            }

            // Input may end without a newline, so flush the pending text and add a last line only
            // if text arrived after the last break.
            AppendTextBlockIfNotEmpty();
            if (_internalState == InternalState.TextDataAvailable)
            {
                AddCurrentTextLineAndClearData();
            }

            return ProduceDocument();
        }

        /// <summary>
        /// The pending text is flushed first, so an alignment or style change affects only the text
        /// that follows it.
        /// </summary>
        void ProcessCommandToken([NotNull] CommandToken commandToken)
        {
            AppendTextBlockIfNotEmpty();

            FactoryProductionResult result =
                LineFactory.TryCreate(commandToken, _currentTextBlockStyles, out ILine? line);

            // An open text line is closed before the command's line is added, keeping lines in
            // input order; the new state then makes the following newline do nothing.
            if (result == FactoryProductionResult.Ok && line is not null)
            {
                if (_internalState == InternalState.TextDataAvailable)
                {
                    AddCurrentTextLineAndClearData();
                }

                AddLine(line);

                _currentTextBlockStyles.Clear();
                _internalState = InternalState.NoTextDataProducedFullLine;
            }
            else
            {
                // On FoundButError the styles are dropped and an open text line is closed, but no
                // line is added, and the token still goes on to the layout and style checks.
                if (result == FactoryProductionResult.FoundButError)
                {
                    _currentTextBlockStyles.Clear();

                    if (_internalState == InternalState.TextDataAvailable)
                    {
                        AddCurrentTextLineAndClearData();
                    }
                }

                result = ProcessLayoutCommands(commandToken);
                if (result != FactoryProductionResult.Ok)
                {
                    // A leading '!' asks to disable a style: "!bold" passes "bold" to
                    // TryDisableStyle.
                    bool isDisableStyle = commandToken.Name.Length > 0 && commandToken.Name[0] == '!';
                    if (isDisableStyle)
                    {
                        _currentTextBlockStyles.TryDisableStyle(commandToken.Name.Substring(1));
                    }
                    else
                    {
                        // A name with no registered builder, or parameters the builder rejects, is
                        // dropped with no effect.
                        if (_styleFactory.TryCreateStyle(commandToken, out StyleWithDescription? styleWithDescription))
                        {
                            _currentTextBlockStyles.AddStyle(styleWithDescription);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Consecutive text tokens join into one block, so they share one set of styles and one
        /// alignment.
        /// </summary>
        void ProcessTextToken([NotNull] TextToken textToken)
        {
            _internalState = InternalState.TextDataAvailable;
            if (_currentTextBlockText is null)
            {
                _currentTextBlockText = textToken.Text;
            }
            else
            {
                _currentTextBlockText += textToken.Text;
            }
        }

        /// <summary>
        /// Closes the line even when no text arrived, so a blank input line becomes a TextLine with
        /// no blocks; right after a whole-line command it only resets the state.
        /// </summary>
        void ProcessNewLineToken()
        {
            AppendTextBlockIfNotEmpty();
            if (_internalState != InternalState.NoTextDataProducedFullLine)
            {
                AddCurrentTextLineAndClearData();
            }
            else
            {
                _internalState = InternalState.NoTextData;
            }
        }

        [NotNull]
        Document ProduceDocument()
        {
            return new Document(new ReadOnlyList<ILine>(_lines));
        }

        /// <summary>
        /// NotFound lets any other name fall through to style handling. Within a line the alignment
        /// only moves rightward: "left" changes nothing, and "center" after "right" keeps Right.
        /// </summary>
        FactoryProductionResult ProcessLayoutCommands([NotNull] CommandToken commandToken)
        {
            switch (commandToken.Name)
            {
                case "left":
                {
                    return FactoryProductionResult.Ok;
                }
                case "center":
                {
                    if (_currentLineAlignment != InternalLineAlignment.Right)
                    {
                        _currentLineAlignment = InternalLineAlignment.Center;
                    }

                    return FactoryProductionResult.Ok;
                }
                case "right":
                {
                    _currentLineAlignment = InternalLineAlignment.Right;
                    return FactoryProductionResult.Ok;
                }
                default:
                {
                    return FactoryProductionResult.NotFound;
                }
            }
        }

        void AppendTextBlockIfNotEmpty()
        {
            ITextBlock? textBlock = ProduceTextBlockIfNotEmptyAndClearCurrentTextBlock();
            if (textBlock is not null)
            {
                switch (_currentLineAlignment)
                {
                    case InternalLineAlignment.Left:
                    {
                        _currentLineLeftTextBlocks.Add(textBlock);
                        break;
                    }
                    case InternalLineAlignment.Center:
                    {
                        _currentLineCenterTextBlocks.Add(textBlock);
                        break;
                    }
                    case InternalLineAlignment.Right:
                    {
                        _currentLineRightTextBlocks.Add(textBlock);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The TextLine is built and added before the lists are cleared; alignment, styles and
        /// state are then reset for the next line.
        /// </summary>
        void AddCurrentTextLineAndClearData()
        {
            var line =
                new TextLine(new ReadOnlyTextBlockList(_currentLineLeftTextBlocks),
                    new ReadOnlyTextBlockList(_currentLineCenterTextBlocks),
                    new ReadOnlyTextBlockList(_currentLineRightTextBlocks));

            AddLine(line);

            _currentLineLeftTextBlocks.Clear();
            _currentLineCenterTextBlocks.Clear();
            _currentLineRightTextBlocks.Clear();

            _currentLineAlignment = InternalLineAlignment.Left;

            _currentTextBlockStyles.Clear();
            _internalState = InternalState.NoTextData;
        }

        /// <summary>
        /// Wraps the pending text with the style collection from the helper and clears the text, so
        /// each text run becomes at most one block.
        /// </summary>
        [CanBeNull]
        ITextBlock? ProduceTextBlockIfNotEmptyAndClearCurrentTextBlock()
        {
            if (_currentTextBlockText is null)
            {
                return null;
            }

            var block = new StyledTextBlock(_currentTextBlockStyles.CreateStyleCollectionAndClearNewStyles(),
                _currentTextBlockText);
            _currentTextBlockText = null;

            return block;
        }

        void AddLine([NotNull] ILine line)
            => _lines.Add(line);
    }
}
