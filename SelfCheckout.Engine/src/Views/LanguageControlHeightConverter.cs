/*
 * Computes the height of a language-option grid as rows needed times Ratio times one cell height.
 * The cell height comes from Height if set, else from the flag bitmap resource of the first
 * LanguageOption, else 100.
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
	public class LanguageControlHeightConverter : MarkupExtension, IMultiValueConverter
	{
		public override Object ProvideValue(IServiceProvider serviceProvider)
		{
			return this;
		}

		/// <summary>
		/// Ratio of height to width.
		/// </summary>
		public double Ratio { get; set; } = 1.2;
		/// <summary>
		/// When set, the flag image lookup is skipped.
		/// </summary>
		public double? Height { get; set; }
		private readonly double defaultHeight = 100.0;

		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			var lst = values[0] as IList;
			// A non-list first value counts as one option.
			var count = lst != null ? (double)lst.Count : 1.0;
			// A non-int column value falls back to one column; zero columns makes the division
			// yield infinity.
			var columns = values[1] is int ? (int) values[1] : 1; 
			// Example: 5 options in 2 columns gives Ceiling(2.5) = 3 rows, and 3 × 1.2 × 100 =
			// 360.
			return Math.Ceiling(count / columns)*Ratio* GetHeight(values[0]);
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}

		private double GetHeight(object list)
		{
			if (Height.HasValue)
				return Height.Value;
			if (list is IList lst && lst.Count > 0 &&
			    lst[0] is LanguageOption option &&
			    (Application.Current.TryFindResource(option.Flag) is System.Windows.Media.Imaging.BitmapFrame result))
			{
				return result.Height;
			}
			// Reached when no matching BitmapFrame is found, giving 100.
			return Height ?? defaultHeight;
		}
	}
}
