/*
 * Expands a template string by copying its text and replacing three kinds of markup: named
 * parameter declarations, embedded Spring expressions, and optional sections that are removed when
 * nothing inside them produced output. FormatStringWithNamedParameters scans the template once,
 * from left to right, and delegates to small parser helpers that find where each declaration ends.
 * For each parameter or expression, an optional IResolveObserver is called with a value-change
 * controller. Whatever the controller holds after that call is what gets appended.
 * FormatTextDelegateToEventsResolveObserver turns that observer callback into .NET events.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Core.Types;


namespace Core.Tools.Text
{
    /// <summary>
    /// Stateless helpers; all parsing state lives in locals of a single
    /// FormatStringWithNamedParameters call, so concurrent calls share nothing.
    /// </summary>
    public static class TextTools
    {
        #region Nested items

        /// <summary>
        /// Outcome of evaluating one embedded expression: Ok exactly when TryEvaluateAsString
        /// returned true.
        /// </summary>
        public enum ExecutionResult
        {
            Ok,
            Error
        }

        /// <summary>
        /// How a parameter name was resolved against the supplied dictionary.
        /// </summary>
        public enum ResolveResult
        {
            FoundValue,
            /// <summary>
            /// The key exists but maps to null; unless the observer supplies something, nothing is
            /// appended, just as for NotFound.
            /// </summary>
            FoundNullValue,
            NotFound
        }

        /// <summary>
        /// Called synchronously, once for each parameter and each non-empty expression, before
        /// anything is appended; the controller's state after the call decides the output.
        /// </summary>
        public interface IResolveObserver
        {
            void NotifyParameter([NotNull] string parameterName, ResolveResult resolveResult, [CanBeNull] object resolvedValue, [NotNull] IParameterValueChangeController changeResultValueController);

            void NotifySpringExpression([NotNull] string springExpression, ExecutionResult executionResult, [CanBeNull] string resolvedValue, [NotNull] IExpressionValueChangeController changeResultValueController);
        }

        /// <summary>
        /// Lets an observer choose the output for one declaration; the last call made on a
        /// controller wins.
        /// </summary>
        public interface IValueChangeController
        {
            void UseOriginalValue();

            /// <summary>
            /// Outputs the declaration text exactly as written in the template, braces included, so
            /// the placeholder survives verbatim and counts as resolved output.
            /// </summary>
            void ReplaceWithDeclaration();
        }

        public interface IParameterValueChangeController : IValueChangeController
        {
            /// <summary>
            /// Holds the composite format built from the declaration, such as "{0:N2}", not the raw
            /// suffix; null when the declaration has no suffix.
            /// </summary>
            [CanBeNull]
            string StringFormatOptions { get; }

            /// <summary>
            /// The new value still goes through the declaration's format, if there is one; null
            /// means nothing is appended.
            /// </summary>
            void ReplaceWithNewFormattableValue([CanBeNull] object newValue);

            /// <summary>
            /// The string is appended as is, bypassing any format in the declaration.
            /// </summary>
            void ReplaceWithNewStringValue([NotNull] string newValue);
        }

        /// <summary>
        /// Records the observer's choice in Result and ResultAlreadyFormatted, which
        /// AppendNamedParameter reads back after the notification.
        /// </summary>
        private class ParameterValueChangeController : BaseValueChangeController,
                                                       IParameterValueChangeController
        {
            [CanBeNull]
            private readonly object _originalValue;


            /// <summary>
            /// foundValue is null when the key is missing or maps to null; Result starts as that
            /// value, so an observer that does nothing leaves the lookup result in place.
            /// </summary>
            public ParameterValueChangeController([NotNull] string template,
                                                  int declarationStartIndex,
                                                  int declarationLength,
                                                  [CanBeNull] object foundValue,
                                                  [CanBeNull] string formatingOptions)
                : base(template, declarationStartIndex, declarationLength)
            {
                StringFormatOptions = formatingOptions;

                _originalValue = foundValue;
                Result = foundValue;
                ResultAlreadyFormatted = false;
            }


            public string StringFormatOptions { get; }


            public void ReplaceWithNewFormattableValue(object newValue)
            {
                Result = newValue;
                ResultAlreadyFormatted = false;
            }

            public void ReplaceWithNewStringValue(string newValue)
            {
                Result = newValue;
                ResultAlreadyFormatted = true;
            }

            public void UseOriginalValue()
            {
                Result = _originalValue;
                ResultAlreadyFormatted = false;
            }

            /// <summary>
            /// Marked as formatted so the declaration text is not pushed through the format string
            /// a second time.
            /// </summary>
            public void ReplaceWithDeclaration()
            {
                Result = GetDeclaration();
                ResultAlreadyFormatted = true;
            }


            /// <summary>
            /// True after a string replacement or a declaration replacement; AppendNamedParameter
            /// then ignores the explicit format.
            /// </summary>
            public bool ResultAlreadyFormatted { get; private set; }

            [CanBeNull]
            public object Result { get; private set; }
        }


        public interface IExpressionValueChangeController : IValueChangeController
        {
            void ReplaceWithNewValue([CanBeNull] string newValue);
        }

        /// <summary>
        /// Expression counterpart of ParameterValueChangeController; it has no formatting step, so
        /// only Result is tracked.
        /// </summary>
        private class ExpressionValueChangeController : BaseValueChangeController,
                                                        IExpressionValueChangeController
        {
            private readonly string _originalValue;


            public ExpressionValueChangeController([NotNull] string template,
                                                   int declarationStartIndex,
                                                   int declarationLength,
                                                   [CanBeNull] string foundValue)
                : base(template, declarationStartIndex, declarationLength)
            {
                _originalValue = foundValue;
                Result = foundValue;
            }

            /// <summary>
            /// A null or empty value suppresses output and does not mark the enclosing optional
            /// section as resolved.
            /// </summary>
            public void ReplaceWithNewValue(string newValue)
            {
                Result = newValue;
            }

            public void UseOriginalValue()
            {
                Result = _originalValue;
            }

            public void ReplaceWithDeclaration()
            {
                Result = GetDeclaration();
            }


            [CanBeNull]
            public string Result { get; private set; }
        }

        /// <summary>
        /// Both are template indexes: ExpressionEndIndex is the closing quote, which is the
        /// exclusive end of the expression text, and ExpressionDeclarationEndIndex is the final
        /// '}'; -1 in both means no terminator was found.
        /// </summary>
        private struct ExpressionEndIndexes
        {
            public readonly int ExpressionEndIndex;
            public readonly int ExpressionDeclarationEndIndex;


            public ExpressionEndIndexes(int expressionEndIndex, int expressionDeclarationEndIndex)
            {
                ExpressionEndIndex = expressionEndIndex;
                ExpressionDeclarationEndIndex = expressionDeclarationEndIndex;
            }
        }

        private abstract class BaseValueChangeController
        {
            private readonly string _template;
            private readonly int _declarationStartIndex;
            private readonly int _declarationLength;


            protected BaseValueChangeController([NotNull] string template, int declarationStartIndex, int declarationLength)
            {
                _template = template;
                _declarationStartIndex = declarationStartIndex;
                _declarationLength = declarationLength;
            }


            /// <summary>
            /// Rebuilds the full declaration from the stored start and length, for example
            /// {$"Amount":N2} or {#'expr'#}.
            /// </summary>
            protected string GetDeclaration()
            {
                return _template.Substring(_declarationStartIndex, _declarationLength);
            }
        }

        #endregion

        #region Public

        /// <summary>
        /// Returns the expanded text, or an empty string after logging when a declaration or
        /// optional section is unterminated, or when resolving a parameter throws. A parameter
        /// whose name is not properly quoted is only logged and dropped, and expansion continues.
        /// </summary>
        [NotNull]
        public static string FormatStringWithNamedParameters<TSpringExpressionRootContext>([NotNull] string template,
                                                                                           [NotNull] Dictionary<string, object> namedParameters,
                                                                                           [NotNull] Func<Dictionary<string, object>, TSpringExpressionRootContext>
                                                                                               springExpressionContextCreator,
                                                                                           [CanBeNull] IResolveObserver resolveObserver = null)
            where TSpringExpressionRootContext : class
        {
            var result = new StringBuilder();

            // Created at most once per call, on the first non-empty expression, and then reused
            // for every later expression.
            TSpringExpressionRootContext springExpressionRootContext = null;

            // blockDeclarationFound becomes true whenever a parameter or expression appends
            // something; blockStartIndex is the output length when the open section began, and
            // blockStartRealIndex is its template position, kept for logging.
            var blockStart = false;
            var blockDeclarationFound = false;
            var blockStartIndex = 0;
            var blockStartRealIndex = 0;

            for (var i = 0; i < template.Length; i++)
            {
                // Parameter declarations look like {$"name"} or {$"name"suffix}; this test comes
                // first, so "{$" is never read as literal text.
                if (StartsWith(template, i, "{$"))
                {
                    // Search starts after "{$"; FindClosingBraceIndex skips a '}' that sits inside
                    // double quotes.
                    var end = FindClosingBraceIndex(template, i + 2);
                    if (end == -1)
                    {
                        Log.Instance.LogError("FormatStringWithNamedParameters: Invalid param declaration - closing '}}' not found. "
                                              + $"Param declaration starts at index {i}. "
                                              + "Template (string): '" + template + "'");
                        return string.Empty;
                    }

                    try
                    {
                        // Combined with |= so that a parameter which appends nothing does not
                        // clear a flag set earlier in the same section.
                        blockDeclarationFound |= AppendNamedParameter(template, i, end - i + 1, namedParameters, result, resolveObserver);
                    }
                    catch (Exception ex)
                    {
                        // Raised, for example, by AppendFormat when the suffix is not a valid
                        // format for the value, or by the observer itself; the whole result is
                        // discarded.
                        Log.Instance.LogError("FormatStringWithNamedParameters: Exception '" + ex.Message + "' evaluating parameter '" + template.Substring(i, end + 1 - i) + "'. "
                                              + $"Param declaration starts at index {i}. "
                                              + "Template (string): '" + template + "'");
                        return string.Empty;
                    }

                    // Jumps to the closing brace; the loop's increment then moves past it.
                    i = end;
                }
                else if (i + 2 < template.Length && template[i] == '{' && template[i + 1] == '#' && (template[i + 2] == '"' || template[i + 2] == '\''))
                {
                    // Expression declarations look like {#"expr"#} or {#'expr'#}; the text starts
                    // three characters in, after the opening quote.
                    var curlyBraceStart = i;
                    var spStart = curlyBraceStart + 3;

                    var expressionEndIndexes = FindSpringExpressionEnd(template, spStart);
                    if (expressionEndIndexes.ExpressionEndIndex == -1)
                    {
                        Log.Instance.LogError("FormatStringWithNamedParameters: Invalid expression declaration - proper closing '#}}' not found. "
                                              + $"Expression declaration starts at index {curlyBraceStart}. "
                                              + "Template (string): '" + template + "'");
                        return string.Empty;
                    }

                    // For {#'a+b'#} at index 0, spStart is 3, the closing quote is at 6 and '}' is
                    // at 8, so expr is "a+b".
                    var expr = template.Substring(spStart, expressionEndIndexes.ExpressionEndIndex - spStart);
                    if (expr.Length > 0)
                    {
                        // The context factory receives the same parameter dictionary, so templates
                        // without expressions never pay for building it.
                        if (springExpressionRootContext == null)
                        {
                            springExpressionRootContext = springExpressionContextCreator(namedParameters); // Lazy evaluated only when there is a spring function defined in the template
                        }

                        string res;
                        // ok is reported to the observer only; a failed evaluation still appends
                        // res if it is non-empty.
                        var ok = SpringExpressions.SpringExpressionEvalHelper.TryEvaluateAsString(expr, out res, springExpressionRootContext, null);

                        if (resolveObserver != null)
                        {
                            // The declaration passed to the controller runs from '{' to the final
                            // '}' inclusive.
                            var controller = new ExpressionValueChangeController(template, curlyBraceStart, expressionEndIndexes.ExpressionDeclarationEndIndex - curlyBraceStart + 1, res);
                            resolveObserver.NotifySpringExpression(expr, ok ? ExecutionResult.Ok : ExecutionResult.Error, res, controller);
                            res = controller.Result;
                        }

                        // Only non-empty text counts as resolved content for an enclosing optional
                        // section.
                        if (!string.IsNullOrEmpty(res))
                        {
                            result.Append(res);
                            blockDeclarationFound = true;
                        }
                    }

                    // An empty expression such as {#""#} is skipped entirely: no evaluation, no
                    // observer call, no output.
                    i = expressionEndIndexes.ExpressionDeclarationEndIndex;
                }
                else if (StartsWith(template, i, "^?^") && !blockStart)
                {
                    // Sections do not nest: while one is open, a further "^?^" fails this test and
                    // falls through to be copied as literal text.
                    blockStart = true;
                    blockDeclarationFound = false;
                    // Remembers where the section's output begins so that it can be cut off later.
                    blockStartIndex = result.Length;
                    blockStartRealIndex = i;
                    // Together with the loop's increment, this skips the three-character marker.
                    i += 2;
                }
                else if (StartsWith(template, i, "^/?^") && blockStart)
                {
                    // Literal text and markers are not content; only appended parameters or
                    // expressions keep a section. For "^?^Tel: {$"phone"}^/?^" with phone missing,
                    // the output from "Tel: " onward is cut.
                    if (!blockDeclarationFound)
                    {
                        result.Length = blockStartIndex;
                    }

                    blockStart = false;
                    // Together with the loop's increment, this skips the four-character marker. A
                    // closing marker with no open section is copied literally, one character at a
                    // time.
                    i += 3;
                }
                else
                {
                    // Any other character, including a lone '{' or '^', is copied unchanged; there
                    // is no escape syntax.
                    result.Append(template[i]);
                }
            }

            // An open section at the end invalidates the whole result; the reported position is
            // one more than the zero-based template index.
            if (blockStart)
            {
                Log.Instance.LogError("FormatStringWithNamedParameters: Template: {0}; Ending tag for optional part (^/?^) starting at {1} not found",
                                      template, blockStartRealIndex + 1);
                return string.Empty;
            }

            return result.ToString();
        }

        #endregion

        #region Private (Parser)

        /// <summary>
        /// Returns the first '}' outside a double-quoted run. If every '}' lies inside quotes, for
        /// example when quotes are unbalanced, it returns the last '}' seen; it returns -1 when
        /// there is none. For {$"a}b"}, the brace at 4 is recorded, then the brace at 7 is
        /// returned.
        /// </summary>
        private static int FindClosingBraceIndex([NotNull] string template, int startIndex)
        {
            var result = -1;

            var inBraces = false;
            for (var i = startIndex; i < template.Length; i++)
            {
                switch (template[i])
                {
                    case '"':
                        // Only double quotes toggle the state, so a single quote inside a
                        // parameter has no effect.
                        inBraces = !inBraces; // We do not allow nested params
                        break;
                    case '}':
                        result = i;
                        if (!inBraces)
                        {
                            return i;
                        }

                        break;
                }
            }

            return result;
        }

        private static ExpressionEndIndexes FindSpringExpressionEnd([NotNull] string template, int startPos)
        {
            // Stops two characters before the end so that i + 2 stays in range.
            for (int strLenMinusTwo = template.Length - 2, i = startPos; i < strLenMinusTwo; i++)
            {
                var curChar = template[i];
                // Either quote character closes the expression, whichever quote opened it, so an
                // expression cannot contain a quote immediately followed by "#}".
                if ((curChar == '"' || curChar == '\'') && template[i + 1] == '#' && template[i + 2] == '}')
                {
                    return new ExpressionEndIndexes(i, i + 2);
                }
            }

            return new ExpressionEndIndexes(-1, -1);
        }

        /// <summary>
        /// Parses {$"name"suffix}, looks the name up, lets the observer override the result, and
        /// appends the value. Returns true only when something was appended.
        /// </summary>
        private static bool AppendNamedParameter([NotNull] string template,
                                                 int paramDeclarationStartIndex,
                                                 int paramDeclarationLength,
                                                 [NotNull] IDictionary<string, object> values,
                                                 [NotNull] StringBuilder builder,
                                                 [CanBeNull] IResolveObserver resolveObserver)
        {
            // A malformed name is logged and the declaration produces no output; false leaves the
            // section flag unchanged.
            if (template[paramDeclarationStartIndex + 2] != '"')
            {
                Log.Instance.LogError("FormatStringWithNamedParameters: Invalid param name declaration - opening '\"' not found. "
                                      + $"Param definition: '{template.Substring(paramDeclarationStartIndex, paramDeclarationLength)}.' "
                                      + $"Param declaration starts at index {paramDeclarationStartIndex}. "
                                      + "Template (string): '" + template + "'");
                return false;
            }

            var nameStart = paramDeclarationStartIndex + 3;
            // Searches from just after the opening quote to the end of the declaration, including
            // the final brace.
            var nameEnd = template.IndexOf('\"', nameStart, paramDeclarationLength - 3);
            if (nameEnd == -1)
            {
                Log.Instance.LogError("FormatStringWithNamedParameters: Invalid param name declaration - closing '\"' not found. "
                                      + $"Param definition: '{template.Substring(paramDeclarationStartIndex, paramDeclarationLength)}.' "
                                      + $"Param declaration starts at index {paramDeclarationStartIndex}. "
                                      + "Template (string): '" + template + "'");
                return false;
            }

            var nameEndPos = nameEnd - 1;
            var key = template.Substring(nameStart, nameEndPos - nameStart + 1);

            // The declaration length minus the name, the characters "{$", the two quotes and '}'
            // leaves the suffix. For {$"Amount":N2}: 14 - 6 - 5 = 3, giving ":N2" and the format
            // "{0:N2}". An alignment such as ",10" works the same way.
            var explicitFormatLength = paramDeclarationLength - key.Length - 3 - 1 - 1;
            var explicitFormat = explicitFormatLength > 0 ? "{0" + template.Substring(nameEnd + 1, explicitFormatLength) + "}" : null;

            var explicitFormatNotSpecified = string.IsNullOrEmpty(explicitFormat);

            object value;
            // The lookup uses the dictionary's own key comparer.
            var resolveResult = values.TryGetValue(key, out value) ? value != null ? ResolveResult.FoundValue : ResolveResult.FoundNullValue : ResolveResult.NotFound;

            if (resolveObserver != null)
            {
                // value is null here when the key was not found, because TryGetValue resets it.
                var controller = new ParameterValueChangeController(template, paramDeclarationStartIndex, paramDeclarationLength, value, explicitFormat);
                resolveObserver.NotifyParameter(key, resolveResult, value, controller);
                value = controller.Result;
                // A replacement that is already formatted turns the format step off, even when the
                // declaration has a suffix.
                explicitFormatNotSpecified = explicitFormatNotSpecified || controller.ResultAlreadyFormatted;
            }

            // A null value appends nothing, so an enclosing optional section may be removed.
            if (value == null)
            {
                return false;
            }

            // Without a format, StringBuilder.Append(object) uses the value's ToString under the
            // current culture; AppendFormat also uses the current culture.
            if (explicitFormatNotSpecified)
            {
                builder.Append(value);
            }
            else
            {
                builder.AppendFormat(explicitFormat, value);
            }

            return true;
        }

        #endregion

        #region Generic utils

        /// <summary>
        /// Ordinal, character-by-character test for whether strToCheck occurs at index; it returns
        /// false instead of throwing when the remaining text is too short.
        /// </summary>
        private static bool StartsWith([NotNull] string str, int index, [NotNull] string strToCheck)
        {
            if (str.Length - index < strToCheck.Length)
            {
                return false;
            }

            var to = index + strToCheck.Length;
            for (var i = index; i < to; i++)
            {
                if (str[i] != strToCheck[i - index])
                {
                    return false;
                }
            }

            return true;
        }

        #endregion
    }

    /// <summary>
    /// Adapts IResolveObserver to events so that callers can attach lambdas fluently, for example
    /// Create().AddParameterObserver(...).
    /// </summary>
    public class FormatTextDelegateToEventsResolveObserver : TextTools.IResolveObserver
    {
        #region Nested items

        public delegate void NotifyParameterDelegate([NotNull] string parameterName, TextTools.ResolveResult resolveResult, [CanBeNull] object resolvedValue, [NotNull] TextTools.IParameterValueChangeController changeResultValueController);


        public delegate void NotifySpringExpressionDelegate([NotNull] string springExpression, TextTools.ExecutionResult executionResult, string executionValue, [NotNull] TextTools.IExpressionValueChangeController changeResultValueController);

        #endregion

        #region Public events

        /// <summary>
        /// With several handlers, they run in subscription order on the same controller, so the
        /// last handler's choice wins.
        /// </summary>
        public event NotifyParameterDelegate OnParameter;

        public event NotifySpringExpressionDelegate OnSpringExpression;

        #endregion

        #region Public chainable methods

        /// <summary>
        /// Returns the same instance so that calls can be chained.
        /// </summary>
        [NotNull]
        public FormatTextDelegateToEventsResolveObserver AddParameterObserver([NotNull] NotifyParameterDelegate onParameter)
        {
            OnParameter += onParameter;
            return this;
        }

        [NotNull]
        public FormatTextDelegateToEventsResolveObserver AddSpringExpressionObserver([NotNull] NotifySpringExpressionDelegate onSpringExpression)
        {
            OnSpringExpression += onSpringExpression;
            return this;
        }

        [NotNull]
        public static FormatTextDelegateToEventsResolveObserver Create()
        {
            return new FormatTextDelegateToEventsResolveObserver();
        }

        #endregion

        #region TextTools.IResolveObserver

        void TextTools.IResolveObserver.NotifyParameter(string parameterName, TextTools.ResolveResult resolveResult, object resolvedValue, TextTools.IParameterValueChangeController changeResultValueController)
        {
            // With no handlers this does nothing, and the controller keeps the original value.
            OnParameter?.Invoke(parameterName, resolveResult, resolvedValue, changeResultValueController);
        }

        void TextTools.IResolveObserver.NotifySpringExpression(string springExpression, TextTools.ExecutionResult executionResult, string resolvedValue, TextTools.IExpressionValueChangeController changeResultValueController)
        {
            OnSpringExpression?.Invoke(springExpression, executionResult, resolvedValue, changeResultValueController);
        }

        #endregion
    }
}
