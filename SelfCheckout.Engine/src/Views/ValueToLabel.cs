/*
 * A value in grosze (a position's or a payment's value, the sum to pay) shown as złoty with two
 * decimals, as PositionCountAndUnitValueToLabel shows a unit price: 349 reads "3,49 zł" in the
 * current culture.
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
			return value is long grosze ? string.Format("{0:N2} zł", grosze / 100.0m) : null;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
