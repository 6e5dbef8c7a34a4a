/*
 * A value in grosze (a price, a position's or a payment's value, the sum to pay) shown as złoty
 * with two decimals, as PositionCountAndUnitValueToLabel shows a unit price: 349 reads "3,49 zł" in
 * the current culture. ValueLabels holds the texts apart from the WPF converters, so that they can
 * be built where WPF cannot be loaded.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace SelfCheckout.Engine.Views
{
	public class ValueToLabel : MarkupExtension, IValueConverter
	{
		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			return this;
		}

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value is long grosze ? ValueLabels.Value(grosze) : null;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}

	public static class ValueLabels
	{
		/// <summary>A quantity in thousandths times a unit price in grosze: "2 x 3,49 zł", "0,250 x 6,99 zł".</summary>
		public static string CountAndUnitValue(long quantity, long unitPrice)
		{
			var units = (decimal) quantity / 1000;
			if (units == Math.Floor(units))
			{
				return string.Format("{0} x {1}", units, Value(unitPrice));
			}
			return string.Format("{0:N3} x {1}", units, Value(unitPrice));
		}

		public static string Value(long grosze)
		{
			return string.Format("{0:N2} zł", grosze / 100.0m);
		}
	}
}
