/*
 * Turns a bound value into a flag saying whether it is empty. Null, an empty string, or anything
 * whose Count is zero yields EmptyBool, and everything else yields its negation. As a markup
 * extension it returns itself, so XAML can create and configure it inline.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace SelfCheckout.Engine.Views.Converters
{
    /// <summary>
    /// Determine EmptyBool, if the given value is empty. Otherwise, its negation.
    /// </summary>
    public class EmptinessToBoolConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Result for empty input. It defaults to false, so by default empty values give false and
        /// non-empty ones give true.
        /// </summary>
        public bool EmptyBool { get; set; }

        /// <summary>
        /// Provides the value for markup extensions.
        /// </summary>
        /// <returns>
        /// The object value to set on the property where the extension is applied.
        /// </returns>
        /// <param name="serviceProvider">Object that can provide services for the markup extension.</param>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <returns>
        /// Value.Empty = EmptyBool,
        /// Value.NotEmpty = !EmptyBool
        /// </returns>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if(value == null)
            {
                return EmptyBool;
            }

            // Whitespace-only strings are not empty here, so " " yields !EmptyBool.
            if(value is string str && str == string.Empty)
            {
                return EmptyBool;
            }

            if(value is ICollection collection && collection.Count == 0)
            {
                return EmptyBool;
            }
            // Dynamic binding reaches a Count member on types that are not ICollection, for
            // example a HashSet<T>, which implements only the generic collection interface. A
            // value without a usable Count, such as an int or a plain IEnumerable, throws, and the
            // catch lets it fall through as non-empty.
            dynamic dyn = value;
            try
            {
                if(dyn.Count == 0)
                {
                    return EmptyBool;
                }
            }
            catch
            {
                //expected runtime binding apparently identifies value as IEnumerble instead of ICollection which has a Count property.
            }
            return !EmptyBool;
        }


        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
