/*
 * Single-binding counterpart of ToUpperCaseLangConverter: a bound string is translated through
 * TranslationSource and upper-cased.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace SelfCheckout.Engine.Localization
{
    public class ToUpperCaseLangValueConverter : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything that is not a string, including null, gives an empty string, as does a
            // whitespace-only string.
            if (!(value is string text))
            {
                return string.Empty;
            }

            if (string.IsNullOrWhiteSpace(text))
            {
                return string.Empty;
            }

            var result = TranslationSource.Instance[text];
            // Upper-casing is skipped for a null or whitespace translation, which is passed back
            // as is.
            if (!string.IsNullOrWhiteSpace(result))
            {
                return result.ToUpper();
            }

            return result;
        }
      
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
