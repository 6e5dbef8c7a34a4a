/*
 * Multi-binding converter that turns an IMultiLangString into display text for a given culture
 * name. Convert resolves the text through GetText and passes it to FormatDisplayMessage, which
 * unescapes it and strips the ^c^ and ^/c^ markers. It then applies the casing picked by
 * OutputFormat from the converters table. ProvideValue returns the instance itself, so XAML can
 * create it inline as a markup extension.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Data;
using System.Windows.Markup;
using System.Collections.Generic;
using Core.Resources;
using Core.Types;

namespace SelfCheckout.Engine.Localization
{
    public class MultiLangStringConverter : MarkupExtension, IMultiValueConverter
    {
        public enum OutputFormattingStrategy
        {
            None,
            ToLowerCase,
            ToUpperCase,
            ToFirstUpperCase,
        }

        /// <summary>
        /// Only the three casing strategies have entries; None has none, so Convert returns the
        /// text unchanged for it.
        /// </summary>
        private readonly Dictionary<OutputFormattingStrategy, Func<string, string>> converters = new Dictionary<OutputFormattingStrategy, Func<string, string>>()
        {
            {OutputFormattingStrategy.ToLowerCase, ToLowerCase},
            {OutputFormattingStrategy.ToUpperCase, ToUpperCase},
            {OutputFormattingStrategy.ToFirstUpperCase, ToFirstUpperCase},
        };

        public OutputFormattingStrategy OutputFormat
        {
            get; set;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Expects exactly two values, the IMultiLangString first and the culture name second;
            // any other shape yields an empty string.
            if (values == null || values.Length != 2 || !(values[0] is IMultiLangString))
            {
                return string.Empty;
            }
            var multiLangString = (IMultiLangString)values[0];
            // A null second value becomes an empty name, which CultureInfo maps to the invariant
            // culture; an unknown name makes the CultureInfo constructor throw.
            var cultureName = System.Convert.ToString(values[1]);

            var text = FormatDisplayMessage(multiLangString.GetText(new CultureInfo(cultureName)));

            Func<string, string> converter;
            if (converters.TryGetValue(OutputFormat, out converter))
            {
                return converter.Invoke(text);
            }

            return text;
        }

        private static string FormatDisplayMessage(string str)
        {
            if (string.IsNullOrWhiteSpace(str))
            {
                return str;
            }
            // Unescape turns backslash escapes such as \n into real characters before the markers
            // are removed, e.g. "Pay ^c^now^/c^" becomes "Pay now".
            return Regex.Unescape(str).Replace("^c^", string.Empty).Replace("^/c^", string.Empty);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        private static string ToLowerCase([NotNull] string input)
        {
            return input.ToLower();
        }

        private static string ToUpperCase([NotNull] string input)
        {
            return input.ToUpper();
        }

        private static string ToFirstUpperCase([NotNull] string input)
        {
            // Only the first character is upper-cased and the rest is kept, e.g. "pay now" gives
            // "Pay now".
            if (input.Length <= 1)
            {
                return input.ToUpper();
            }
            return input[0].ToString().ToUpper() + input.Substring(1);
        }
    }
}
