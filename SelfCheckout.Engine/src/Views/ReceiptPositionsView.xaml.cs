/*
 * Shows the receipt positions and keeps their list scrolled to the bottom. On every render, the
 * control searches its visual tree for the first ScrollViewer under Positions and scrolls it to
 * the end. Two converters format single positions. One yields the count text and the unit price,
 * and the other collapses the price for discount-type positions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;

using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Engine.Localization;
using SelfCheckout.Engine.ViewModels;

namespace SelfCheckout.Engine.Views
{
	public partial class ReceiptPositionsView : UserControl
	{
		private readonly object sync = new object();

		public ReceiptPositionsView()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Walks the tree depth-first, returning each match before its own descendants. Matches
		/// nested inside other matches are returned too. A null root yields nothing.
		/// </summary>
		public static IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj) where T : DependencyObject
		{
			if (depObj != null)
			{
				for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
				{
					DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
					if (child != null && child is T)
					{
						yield return (T)child;
					}

					foreach (T childOfChild in FindVisualChildren<T>(child))
					{
						yield return childOfChild;
					}
				}
			}
		}

		protected override void OnRender(DrawingContext drawingContext)
		{
			base.OnRender(drawingContext);

			// TryEnter returns at once rather than blocking when another thread holds the lock, so
			// the scroll is skipped in that case.
			if (Monitor.TryEnter(this.sync))
			{
				// If no ScrollViewer exists yet, for example before the template is applied, a
				// detached one is scrolled instead, which has no visible effect.
				var sv = FindVisualChildren<ScrollViewer>(this.Positions).FirstOrDefault() ?? new ScrollViewer();
				sv.ScrollToEnd();

				Monitor.Exit(this.sync);
			}
		}

		private void NotifyReceiptHost() {
			try {
				// Only a navigation item that is a ReceiptViewModel is notified. Any exception,
				// such as a failure to resolve the service, is swallowed.
				var receiptHost = Caliburn.Micro.IoC.Get<Services.Interfaces.INavigationService>().CurrentItem as ReceiptViewModel;

				receiptHost?.NotifyOfPropertyChange("PositionsViewModel");
			} catch(Exception) {
			}
		}
	}

	public class PositionCountAndUnitValueString: MarkupExtension, IValueConverter
	{
		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			return this;
		}

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var valueAsPosition = value as ReceiptPosition;
			if (valueAsPosition == null)
			{
				return null;
			}

			// Quantity is divided by 1000. For example, 2000 gives 2 and prints as "2", while 1500
			// gives 1.5 and prints with N3 as "1.500", with culture group separators.
			decimal count = (decimal)valueAsPosition.Quantity / 1000;
			string countString;

			if (count % 1 == 0)
			{
				countString = string.Format(TranslationSource.Instance.CurrentCulture, "{0}", count);
			}
			else
			{
				countString = string.Format(TranslationSource.Instance.CurrentCulture, "{0:N3}", count);
			}


			// UnitPrice is divided by 100, so 199 becomes 1.99. It stays a decimal in the returned
			// pair, leaving its formatting to whatever consumes the array.
			return new object[] { countString, (decimal)valueAsPosition.UnitPrice / 100 };
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}

	public class ReceiptPositionPriceHidingBoolConverter: MarkupExtension, IValueConverter
	{
		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			return this;
		}

		public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			// Only a Visibility target gets a value; any other target type gets null.
			if(targetType != typeof(Visibility)) {
				return null;
			}

			var valueAsPosition = value as ReceiptPosition;
			if(valueAsPosition == null) {
				return null;
			}

			switch(valueAsPosition.Type) {
				// These four discount types hide the price; every other type, including any not
				// listed, shows it.
				case ReceiptPositionType.DiscountAdded:
				case ReceiptPositionType.DiscountAddedToPayment:
				case ReceiptPositionType.DiscountCanceled:
				case ReceiptPositionType.DiscountCanceledFromPayment:
					return Visibility.Collapsed;
				default:
					return Visibility.Visible;
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
