/*
 * Multi-value converter that can be used inline in XAML and translates its first bound value as a
 * localization key.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using SelfCheckout.Engine.Localization;

namespace SelfCheckout.SecurityScale.Views
{
    public class WeightReconcilingMessageConverter : MarkupExtension, IMultiValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }


        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // A first value that is not a string, or is empty, yields an empty string instead of a
            // lookup.
            var stateStr = values[0] as string;

            return string.IsNullOrEmpty(stateStr) ? string.Empty : TranslationSource.Instance[stateStr];
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
