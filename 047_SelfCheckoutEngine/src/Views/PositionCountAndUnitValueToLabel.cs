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
			return ValueLabels.CountAndUnitValue(position.Quantity, position.UnitPrice);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
