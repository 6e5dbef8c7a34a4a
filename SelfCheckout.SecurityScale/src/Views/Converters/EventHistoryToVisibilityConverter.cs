/*
 * Decides whether the event history list is shown. It is collapsed when the value is not the
 * expected collection, when the collection is empty, or when its first reconciled event is the
 * last item. Examples: three items with the reconciled event at index 2 collapse; a reconciled
 * event at index 0 of three items, or two items with none, stay visible.
 */
using SelfCheckout.SecurityScale.Interfaces.Events;
using SelfCheckout.SecurityScale.ViewModels;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace SelfCheckout.SecurityScale.Views.Converters
{
    public class EventHistoryToVisibilityConverter : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var collection = value as ObservableCollection<AttendantSecurityScaleEventViewModel>;

            if (collection == null)
            {
                return Visibility.Collapsed;
            }
            
            var indexOfWeightEvent = collection.ToList().FindIndex(eh => eh.Event is SecurityScaleWeightReconciledEvent);
            
            // An empty list also meets the second test, since FindIndex gives -1 and 0 equals -1 +
            // 1.
            return (collection.Count == 0 && indexOfWeightEvent == -1) || collection.Count == indexOfWeightEvent + 1 ? Visibility.Collapsed : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
