/*
 * One-way markup extension converter that turns a bool into the localized yes or no button text.
 * Null counts as false and gives the no text.
 */
using SelfCheckout.Engine.Localization;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace SelfCheckout.SecurityScale.Views.Converters
{
    public class BoolToYesNoConverter : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A non-null value that is not a bool throws InvalidCastException here.
            var val = (bool?)value ?? false;
            return TranslationSource.Instance[$"button.{(val ? "yes" : "no")}"];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
