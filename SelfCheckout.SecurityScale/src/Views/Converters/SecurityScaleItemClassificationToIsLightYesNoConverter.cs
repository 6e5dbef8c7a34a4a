/*
 * One-way markup extension converter that shows the localized yes text only for the Light
 * classification. Null is treated as Regular, so it shows no, like every other non-Light value.
 */
using SelfCheckout.Engine.Localization;
using SelfCheckout.SecurityScale.Interfaces.Entities;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace SelfCheckout.SecurityScale.Views.Converters
{
    public class SecurityScaleItemClassificationToIsLightYesNoConverter : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A non-null value of another type fails this cast with InvalidCastException.
            var val = (SecurityScaleItemClassification?)value ?? SecurityScaleItemClassification.Regular;
            return TranslationSource.Instance[$"button.{(val == SecurityScaleItemClassification.Light ? "yes" : "no")}"];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
