/*
 * Maps a bound value to a Visibility by emptiness, using the same checks as the boolean emptiness
 * converter. Null, an empty string or a zero Count gives EmptyVisibility, and anything else gives
 * NonEmptyVisibility. The constructor sets Visible and Collapsed as defaults, so a plain instance
 * hides empty content.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace SelfCheckout.Engine.Views.Converters
{
    /// <summary>
    /// Determine wether the given value is empty, and give visibility accordingly.
    /// Expects the NonEmptyVisibility and EmptyVisibility to be set, defaults to Visible (NonEmpty) and Collapsed (Empty) respectively.
    /// Like if string contains nothing, or list with no items.
    /// </summary>
    public class EmptinessToVisibilityConverter : MarkupExtension, IValueConverter
    {
        public EmptinessToVisibilityConverter()
        {
            NonEmptyVisibility = Visibility.Visible;
            EmptyVisibility = Visibility.Collapsed;
        }

        public Visibility NonEmptyVisibility { get; set; }
        /// <summary>
        /// Either property may be set in XAML; for example, setting EmptyVisibility to Hidden keeps
        /// the layout space of an empty list.
        /// </summary>
        public Visibility EmptyVisibility { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        /// <summary>
        /// Converts a value
        /// </summary>
        /// <returns>
        /// Value.Empty = EmptyVisibility,
        /// Value.NotEmpty = NonEmptyVisibility
        /// </returns>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return EmptyVisibility;
            }

            // A string of spaces is not empty and stays visible under the defaults.
            if (value is string str && str == string.Empty)
            {
                return EmptyVisibility;
            }

            if (value is ICollection collection && collection.Count == 0)
            {
                return EmptyVisibility;
            }
            // Count is looked up at runtime for values that are not ICollection, such as a
            // HashSet<T>. A value with no comparable Count throws, is caught, and is shown as
            // non-empty.
            dynamic dyn = value;
            try
            {
                if (dyn.Count == 0)
                {
                    return EmptyVisibility;
                }
            }
            catch
            {
                //expected runtime binding apparently identifies value as IEnumerble instead of ICollection which has a Count property.
            }
            return NonEmptyVisibility;
        }


        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A Visibility cannot be mapped back to a source value, so this always throws.
            throw new NotSupportedException();
        }
    }
}
