/*
 * Chains value converters so each child's output becomes the next child's input, letting XAML
 * compose conversions without a dedicated converter class.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;

namespace SelfCheckout.Engine.Views.Converters
{
    /// <summary>
    /// The cascade convert all values sequentialy.
    /// </summary>
    [ContentProperty("Converters")]
    [ContentWrapper(typeof(Collection<IValueConverter>))]
    public class ChainConverter : IValueConverter
    {
        /// <summary>
        /// Gets the converters.
        /// </summary>
        /// <value>
        /// The converters.
        /// </value>
        public Collection<IValueConverter> Converters { get; } = new Collection<IValueConverter>();

        /// <summary>
        /// Converts a value.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Aggregate starts from the bound value, so an empty chain returns it unchanged. Every
            // child receives the binding's final targetType, parameter and culture, not a per-step
            // type.
            return Converters.Aggregate(value, (current, converter) => converter.Convert(current, targetType, parameter, culture));
        }

        /// <summary>
        /// Converts a value. 
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Converting back walks the children in reverse order, undoing the last conversion
            // first. The LINQ Reverse leaves Converters itself untouched.
            return Converters.Reverse().Aggregate(value, (current, converter) => converter.ConvertBack(current, targetType, parameter, culture));
        }
    }
}
