/*
 * Combines several value converters into one that yields true only when every child converter,
 * given the same value, returns the boolean true. Every child receives the original value,
 * parameter and culture, not another child's output. ContentProperty lets the children be written
 * directly inside the element in XAML.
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
    /// Convert If all converters are true. 
    /// </summary>
    [ContentProperty("Converters")]
    [ContentWrapper(typeof(Collection<IValueConverter>))]
    public class ConjunctionConverter : IValueConverter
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
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // All stops at the first child whose result is not true, so later children are not
            // called. An empty Converters collection yields true.
            return Converters.All(x =>
                                  {
                                      var result = x.Convert(value, targetType, parameter, culture);
                                      // Any non-boolean result, including null, counts as false;
                                      // for example, a child returning Visibility.Visible fails
                                      // the conjunction.
                                      return result is bool && (bool) result;
                                  });
        }

        /// <summary>
        /// Converts a value. 
        /// </summary>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only one-way bindings are supported; converting back always throws.
            throw new NotSupportedException();
        }
    }
}
