/*
 * Capitalizing converter with two paths. The multi-binding Convert translates its first value
 * through TranslationSource and upper-cases the first character of the result. The single-value
 * Convert capitalizes the bound string as it is, without translating.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace SelfCheckout.Engine.Localization
{
    public class ToFirstUpperCaseLangConverter : MarkupExtension, IMultiValueConverter, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            string text = System.Convert.ToString(values[0]);

            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            var result = TranslationSource.Instance[text];
            // A null, empty or whitespace translation is returned untouched; otherwise e.g.
            // "weiter" becomes "Weiter", with the rest keeping its case.
            if (string.IsNullOrWhiteSpace(result))
            {
                return result;
            }
            
            if (result.Length == 1)
            {
                return result.ToUpper();
            }
            return result[0].ToString().ToUpper() + result.Substring(1);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        //for simple bindings
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var stringValue = value as string;
            // A non-string value gives null through the as-cast and is returned as null, just as
            // an empty string is returned as is.
            if (string.IsNullOrEmpty(stringValue))
            {
                return stringValue;
            }
            return stringValue[0].ToString().ToUpper() + stringValue.Substring(1);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
