/*
 * Picks a flag image for the language of the current translation culture, for XAML bindings, and
 * ignores the bound value. It looks the flag up among the application resources and falls back to
 * an empty flag.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using SelfCheckout.Engine.Localization;

namespace SelfCheckout.Engine.ViewModels
{
	/// <summary>
	/// Represents currently used flag, that provides visualization of user language.
	/// </summary>
	public class CurrentCultureFlag : MarkupExtension, IValueConverter
	{
		/// <inheritdoc cref="MarkupExtension" />
		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			// Returns itself, so XAML can use the extension directly as the converter instance.
			return this;
		}

		/// <inheritdoc cref="IValueConverter.Convert" />
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Keeps only the language part of the culture name, so "de-AT" becomes "de". A missing
			// culture gives "empty".
			var lastestLanguageUsed = TranslationSource.Instance.CurrentCulture?.Name?.Split('-')?.First() ?? "empty";
			// Title-cases it, so "de" becomes "De" and the key becomes "Images.Flags.De".
			var culturePath = (TranslationSource.Instance.CurrentCulture ?? System.Globalization.CultureInfo.InvariantCulture).TextInfo.ToTitleCase(lastestLanguageUsed);

			var key = $"Images.Flags.{culturePath}";
			// An unknown language falls back to the empty flag resource.
			if(Application.Current.TryFindResource( key) == null)
				key = "Images.Flags.Empty";

			return Application.Current.TryFindResource(key);
		}

		/// <inheritdoc cref="IValueConverter.ConvertBack" />
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
