/*
 * Gives Visible only when the first two values are true and the fourth implements IShowBusy. Any
 * other combination gives Collapsed.
 */
#region

using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using SelfCheckout.Engine.Interfaces;

#endregion

namespace SelfCheckout.Engine.Views {
    public class ShowIsBusyConverter : MarkupExtension, IMultiValueConverter {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
            // A null or non-bool value counts as false.
            var isBusy = (values[0] as bool?) ?? false;
            var isEnabled = (values[1] as bool?) ?? false;

            // The third value is never read, but at least four values must be bound or indexing
            // throws.
            return values[3] is IShowBusy && (isEnabled && isBusy) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
            throw new NotImplementedException();
        }
    }
}
