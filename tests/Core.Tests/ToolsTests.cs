/*
 * Tests text and stream tools. In templates, {$"name":format} inserts a parameter, {#'expr'#}
 * evaluates an expression that sees the parameters as _P, and ^?^...^/?^ marks an optional
 * section. Further tests cover an observer that rewrites how each placeholder resolves, a verifier
 * for codes that carry a hash, and helpers for splitting strings, cleaning XML text and handling
 * UTF-8 streams.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Linq;
using System.Threading;
using Core.Tools;
using Core.Tools.Cryptography;
using Core.Tools.SpringExpressions;
using Core.Tools.Text;
using Xunit;

namespace Core.Tests
{
    /// <summary>
    /// Gives expressions access to the parameter dictionary through the base root context; the
    /// Format helper creates one per call.
    /// </summary>
    public class TemplateContext : BaseSpringExpressionWithParamsEvaluationRootContext
    {
        public TemplateContext(IDictionary<string, object> parameters) : base(parameters)
        {
        }
    }

    public class ToolsTests
    {
        private static string Format(string template, Dictionary<string, object> parameters)
        {
            return TextTools.FormatStringWithNamedParameters(template, parameters, p => new TemplateContext(p));
        }

        [Fact]
        public void TemplateExpandsParametersExpressionsAndOptionalSections()
        {
            // Invariant culture fixes the N2 grouping and the decimal point in the expected text.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            var parameters = new Dictionary<string, object> { { "amount", 1234.5m }, { "card", "1234567890" } };

            // The section holding the missing phone parameter is dropped, and 1234.5 * 2 gives
            // 2469.00. MaskString keeps 2 characters at each end and masks the other 6 of the 10.
            // The EAN-8 check digit of 4000000 is (10 - 4 * 3 % 10) % 10 = 8.
            Assert.Equal("Total 1,234.50; paid 2469.00 by 12******90; EAN 40000008",
                Format("Total {$\"amount\":N2};^?^ Tel {$\"phone\"};^/?^ paid {#'To.Dec2(_P['amount']) * 2'#} by {#'StringTools.MaskString(_P['card'], 2, 2)'#}; EAN {#'StringTools.AppendEanCrc('4000000')'#}", parameters));
            // _P['n', 3] falls back to 3 because there is no parameter n.
            Assert.Equal("3 >= 2: yes, 2.50", Format("{#'_P['n', 3]'#} >= 2: {#'_P['n', 3] >= 2 ? 'yes' : 'no' '#}, {#'Math.Round(2.456m, 1) + Nvl(null, 0)'#}", parameters));

            // An unterminated placeholder or section makes the whole result empty, not partly
            // formatted.
            Assert.Equal("", Format("unterminated {$\"amount\"", parameters));
            Assert.Equal("", Format("^?^open section", parameters));
        }

        [Fact]
        public void TemplateObserverAndFailedExpressions()
        {
            var observer = FormatTextDelegateToEventsResolveObserver.Create()
                .AddParameterObserver((name, result, value, controller) => { if (result == TextTools.ResolveResult.NotFound) controller.ReplaceWithDeclaration(); })
                .AddSpringExpressionObserver((expr, result, value, controller) => controller.ReplaceWithNewValue(result.ToString()));
            var text = TextTools.FormatStringWithNamedParameters("{$\"missing\"} {#'NoSuchThing'#} {#'_P.GetOrAbort('x')'#} {#'1 + 2'#}",
                new Dictionary<string, object>(), p => new TemplateContext(p), observer);
            Assert.Equal("{$\"missing\"} Error Error Ok", text);
        }

        [Fact]
        public void SecuredCodeVerifierChecksTheHashAndBindsGroups()
        {
            // The hash digits are the last 3 decimal digits of the first 4 SHA1 bytes (big-endian) of the
            // code without them, between the prefix and the suffix.
            string HashOf(string data)
            {
                var hash = SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes(data));
                // Reading the bytes into a uint keeps the number non-negative, so the decimal
                // string has no sign and its last three characters are digits.
                var number = ((uint)hash[0] << 24 | (uint)hash[1] << 16 | (uint)hash[2] << 8 | hash[3]).ToString(CultureInfo.InvariantCulture);
                return number.Substring(number.Length - 3);
            }

            var verifier = new SimpleSecuredRegExCodeVerifier(@"^(?<Id>\d{4})(?<hashsha1>\d{3})$", "P", "S");
            // The hash covers the prefix, the digits and the suffix, joined as P + 1234 + S.
            var code = "1234" + HashOf("P1234S");
            string id = "unset";

            // The binder ties group Id to id despite the case difference. On a failed check,
            // bindNullOnError sets id to null, as the tampered case shows.
            var ok = verifier.Match(code, b => b.Bind("id", v => id = v, bindNullOnError: true, groupNameMatchIgnoreCase: true));
            Assert.True(ok.Success);
            Assert.Equal("1234", id);
            Assert.Contains(new KeyValuePair<string, string>("Id", "1234"), ok.EnumerateGroupWithMatchingValues());

            // Adding one modulo 1000 always changes the three hash digits (999 becomes 000, for
            // example), so the code keeps its shape but fails the check.
            var tampered = code.Substring(0, 4) + ((int.Parse(code.Substring(4)) + 1) % 1000).ToString("000");
            Assert.True(verifier.Match(tampered, b => b.Bind("id", v => id = v, true, true)).IntegrityVerificationError);
            Assert.Null(id);
            // "12x" fails the pattern itself, which is reported as a match error rather than an
            // integrity error.
            Assert.True(verifier.Match("12x").MatchError);
        }

        [Fact]
        public void StringStreamAndXmlHelpers()
        {
            Assert.Equal(new[] { "one two", "three" }, StringTools.SplitString("one two three", 8, StringTools.LineFormatting.Left, StringTools.SplitMode.EveryLine).Select(s => s.TrimEnd()));
            // A word longer than the width is broken with a hyphen in the last column, and each
            // line is padded to the width.
            Assert.Equal(new[] { "abcd-", "efgh " }, StringTools.SplitString("abcdefgh", 5, StringTools.LineFormatting.Left, StringTools.SplitMode.EveryLine));
            Assert.Equal("a b", XmlTools.RemoveInvalidXmlCharacters("a\u0001 b"));

            var input = new StringUtf8ReadOnlyStream("zażółć");
            input.Position = 2;
            Assert.Equal(Encoding.UTF8.GetBytes("zażółć").Length - 2, StreamTools.ReturnAsBytes(input).Length);
            // ReturnAsBytes reads from the current position to the end and leaves the position
            // where it was.
            Assert.Equal(2, input.Position);

            var output = new WriteOnlyOptimizedForFixedSizeMemoryStream(4);
            // CopyFromBegin copies from the start whatever the current position, and the output
            // grows past its initial size of 4.
            StreamTools.CopyFromBegin(input, output);
            Assert.Equal(Encoding.UTF8.GetBytes("zażółć"), output.ToNewArrayValidAfterStreamIsClosed());
        }
    }
}
