/*
 * Multi-binding converter that translates its first bound value through TranslationSource and
 * returns the result upper-cased with the current culture's casing rules.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace SelfCheckout.Engine.Localization
{
    public class ToUpperCaseLangConverter : MarkupExtension, IMultiValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            string text = System.Convert.ToString(values[0]);

            // Convert.ToString maps a null first value to an empty string, which ends here as
            // empty output.
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            var result = TranslationSource.Instance[text];
            return result.ToUpper();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
