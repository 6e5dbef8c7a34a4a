/*
 * Computes the width of a language-option grid as the column count times Ratio times one cell
 * width. The cell width comes from Width, the first LanguageOption's flag bitmap resource, or 100.
 * Unlike the height converter, the option count does not affect the result.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using SelfCheckout.Engine.ViewModels;

namespace SelfCheckout.Engine.Views
{
	public class LanguageControlWidthConverter : MarkupExtension, IMultiValueConverter
	{
		public override Object ProvideValue(IServiceProvider serviceProvider)
		{
			return this;
		}

		/// <summary>
		/// Ratio to be multiplied by width
		/// </summary>
		public double Ratio { get; set; } = 1.1;
		public double? Width { get; set; }
		private readonly double defaultWidth = 100.0;
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			// A non-int column value falls back to one column.
			var columns = values[1] is int ? (int) values[1] : 1; ;
			// Example: 3 columns, ratio 1.1 and a 100-wide flag give about 330.
			return columns * Ratio * GetWidth(values[0]);
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}

		private double GetWidth(object list)
		{
			if (Width.HasValue)
				return Width.Value;
			// The first option's Flag is used as an application resource key, and only a
			// BitmapFrame counts.
			if (list is IList lst && lst.Count > 0 &&
			    lst[0] is LanguageOption option &&
			    (Application.Current.TryFindResource(option.Flag) is System.Windows.Media.Imaging.BitmapFrame result))
			{
				return result.Width;
			}
			return Width ?? defaultWidth;
		}
	}
}
