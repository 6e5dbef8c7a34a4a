/*
 * A multi-value converter that also works as its own XAML markup extension, yielding true only
 * when every bound value is a boolean true.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;

namespace SelfCheckout.Engine.Views
{
	public class AllTrueToTrueConverter : MarkupExtension, IMultiValueConverter
	{
		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			return this;
		}

		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			// Nulls count as false and any non-boolean value fails the test; an empty values array
			// gives true.
			return values.Select(x => x ?? false).All(x => x is bool && (bool)x);
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
