/*
 * WPF value converters for the product tree search view, plus a code-behind that only loads its
 * XAML. One converter splits a flat list of search results into groups of five. The other builds a
 * TextBlock in which the matched text gets a highlight style around the unmatched prefix and
 * suffix. Each converter returns itself from ProvideValue, so XAML can create it inline without a
 * resource entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Markup;

using SelfCheckout.Engine.ProductTrees.Entities;

namespace SelfCheckout.Engine.Views
{
	public class ProductTreeSearchResultsListSplittingConverter: MarkupExtension, IValueConverter
	{
		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			return this;
		}

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var searchResult = value as List<ProductTreeSearchResultItem>;
			// Any value that is not a List of result items, including null, gives null; an empty
			// list gives an empty outer list.
			if(searchResult == null)
			{
				return null;
			}

			// Capacity is the count divided by five, rounded up: 12 items give (12 + 4) / 5 = 3
			// groups.
			var clusteredResults = new List<List<ProductTreeSearchResultItem>>((searchResult.Count + 5 - 1) / 5 );

			for (int i = 0; i < searchResult.Count; i += 5)
			{
				// The last group holds whatever remains: with 12 items, i = 10 takes Math.Min(5,
				// 2) = 2 items.
				clusteredResults.Add(searchResult.GetRange(i, Math.Min(5, searchResult.Count - i)));
			}

			return clusteredResults;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}

	public class ProductTreeSearchResultLabelTextConverter : MarkupExtension, IValueConverter
	{
		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			return this;
		}

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var result = value as ProductTreeSearchResultItem;

			if (result == null)
			{
				return null;
			}

			var textBlock = new TextBlock();

			if (!string.IsNullOrEmpty(result.PreHighlightText))
			{
				textBlock.Inlines.Add(result.PreHighlightText);
			}

			var middleRun = new Run(result.HighlightedText);
			// The style is a resource reference rather than a one-time lookup, so it resolves from
			// the element's resource scope and follows later changes to that resource.
			middleRun.SetResourceReference(Run.StyleProperty, "Styles.ProductTreeSearchView.ItemLabel.Highlight");
			textBlock.Inlines.Add(middleRun);

			if (!string.IsNullOrEmpty(result.PostHighlightText))
			{
				textBlock.Inlines.Add(result.PostHighlightText);
			}

			// A new TextBlock is returned on each conversion, so the binding target must be able
			// to host an element, not just text.
			return textBlock;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}

namespace SelfCheckout.Engine.Views
{
	public partial class ProductTreeSearchView : UserControl
	{
		public ProductTreeSearchView()
		{
			InitializeComponent();
		}
	}
}
