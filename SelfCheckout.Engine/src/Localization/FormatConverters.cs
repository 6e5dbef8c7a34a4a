/*
 * WPF converters that build display text with string.Format, using
 * TranslationSource.Instance.CurrentCulture rather than the culture WPF passes in. Both derive
 * from MarkupExtension and return themselves from ProvideValue, so XAML can create them inline
 * with their properties set. StringFormatConverter applies its Format to the bound values.
 * ParameterLangConverter can swap the value for a translated key and can take its format string
 * from the translations. Neither converts back.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace SelfCheckout.Engine.Localization
{
    public class StringFormatConverter : MarkupExtension, IMultiValueConverter, IValueConverter
    {
        public string Format { get; set; }
        /// <summary>
        /// When false, the multi-value form also returns empty for a first value that prints as
        /// whitespace or is DependencyProperty.UnsetValue.
        /// </summary>
        public bool AllowEmptyInput { get; set; } = true;

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null)
                return string.Empty;

            if(values.Length == 0 || values[0] == null)
                return string.Empty;

            if (!AllowEmptyInput)
            {
                if (String.IsNullOrWhiteSpace(string.Format("{0}", values[0])) || values[0] == DependencyProperty.UnsetValue)
                    return string.Empty;
            }

            // If the first value is an object[], its elements become the format arguments, and any
            // other array type, such as int[], gives no arguments. Otherwise all values are used:
            // Format "{0} x {1}" with values "Milk" and 2 gives "Milk x 2".
            object[] args = values[0].GetType().IsArray ? (values[0] as object[] ?? new object[0]) : values;

            return string.Format(TranslationSource.Instance.CurrentCulture, Format, args);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Only non-empty strings are formatted; any other value, including a number, yields an
        /// empty string.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = value as string;
            if (!string.IsNullOrEmpty(text))
            {
                return string.Format(TranslationSource.Instance.CurrentCulture, Format, text);
            }

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class ParameterLangConverter : MarkupExtension, IValueConverter
    {
        public string Key { get; set; }
        public string Format { get; set; }
        public string DictionaryFormat { get; set; }
        public bool DropWhitespaces { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        /// <summary>
        /// The steps run in order: start from the value's text, replace it with the translation of
        /// Key when Key is set, then wrap it with Format or, if Format is blank, with the
        /// translated DictionaryFormat. Example: value 3 with Format "{0} pcs" gives "3 pcs".
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var res = string.Format("{0}", value);
            if (!string.IsNullOrWhiteSpace(Key))
            {
                res = TranslationSource.Instance[Key];
            }

            if (!string.IsNullOrWhiteSpace(Format))
            {
                res = string.Format(TranslationSource.Instance.CurrentCulture, Format, res);
            }
            else if (!string.IsNullOrWhiteSpace(DictionaryFormat))
            {
                string args = TranslationSource.Instance[DictionaryFormat];
                res = string.Format(TranslationSource.Instance.CurrentCulture, args, res);
            }

            // Collapses each run of whitespace, including line breaks, to one space; a leading or
            // trailing space remains.
            if (DropWhitespaces)
                return Regex.Replace(res, @"\s+", " ");

            return res;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
