/*
 * Formats a ReceiptPosition as a "quantity x unit price zł" label; any other value becomes null.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using SelfCheckout.CashRegister.Entities;

namespace SelfCheckout.Engine.Views
{
	public class PositionCountAndUnitValueToLabel : MarkupExtension, IValueConverter
	{
		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			return this;
		}

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var position = value as ReceiptPosition;
			if (position == null)
			{
				return null;
			}
			// Quantity is held in thousandths, so 1500 becomes 1.5 units; UnitPrice is in
			// hundredths.
			var units = (decimal) position.Quantity / 1000;
			// Whole quantities use the plain format, so 2000 with UnitPrice 349 gives "2 x 3.49
			// zł". Fractional quantities show three decimals, and the numbers follow the thread's
			// current culture, not the culture argument.
			if (units == Math.Floor(units))
			{
				return string.Format("{0} x {1:N2} zł", units, (position.UnitPrice/100.0m));
			}
			return string.Format("{0:N3} x {1:N2} zł", units, (position.UnitPrice / 100.0m));
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
