/*
 * Serves translated strings for the checkout screen through one shared instance that picks its
 * culture when it is first created. The culture comes from the config value first, then from an
 * available resource culture that shares the system's two-letter language, then pl-PL. Each lookup
 * reads the static ResManager in the chosen culture. Changing CurrentCulture tells bound screens
 * to refresh.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Core.Configuration;
using log4net;
using SelfCheckout.Tools.Helpers;

namespace SelfCheckout.Engine.Localization
{
	public class TranslationSource : ICultureProvider, INotifyPropertyChanged
	{
		private readonly static ILog Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		public static TranslationSource Instance { get; }
			= new TranslationSource();

		private CultureInfo currentCulture;

		private TranslationSource()
			: base()
		{
			LoadInterfaceLanguage();

		}

		public CultureInfo CurrentCulture
		{
			get { return currentCulture; }
			set
			{
				// Skipping an equal culture stops bindings from refreshing and the log from
				// repeating when the same language is set again.
				if (Equals(currentCulture, value))
					return;
				string oldValue = currentCulture?.Name ?? "NULL";
				string newValue = value?.Name ?? "NULL";
				currentCulture = value;
				if (PropertyChanged != null)
				{
					// An empty property name tells WPF that every property changed, so indexer
					// bindings re-read their texts in the new language.
					PropertyChanged(this, new PropertyChangedEventArgs(string.Empty));
					PropertyChanged(this, new PropertyChangedEventArgs(nameof(CurrentCulture)));
				}
				Logger.Info($"CurrentCulture changed from [{oldValue}] to [{newValue}]");
			}
		}

		#region Pobieranie zadanej wartości

		public string this[string key] => Value(key, GetCulture());
		public string Value(string key, object lang)
		{
			// An argument that is not a culture is turned into one from its text, so the string
			// "en-US" works as well as a CultureInfo.
			CultureInfo cl = lang as CultureInfo ?? new CultureInfo($"{lang}");
			return ResManager.GetString(key, cl);
		}

		public IEnumerable<CultureInfo> GetAvailableCultures()
		{
			// This returns null while ResManager is unset, so a lookup at that point finds no
			// system-language match.
			return ResManager?.GetAvailableCultures();
		}

		#endregion

		public event PropertyChangedEventHandler PropertyChanged;

		public static IResManager ResManager { get; set; }

		public string Get()
		{
			return GetCulture().Name;
		}

		private CultureInfo GetCulture()
		{
			return currentCulture ??
					LoadInterfaceLanguage();
		}

		#region inicjalizacja TranslationSource

		public CultureInfo LoadInterfaceLanguage()
		{
			//znajdź język pasujący do systemowego
			CultureInfo systemLanguage = FindMatchingLang(CultureInfo.CurrentCulture.Name);
			CultureInfo defaultLanguage = null;

			if (Config.Root.IsPathValid("Flow/DefaultInterfaceLanguage"))
			{
				//try to get default interface language from config
				var langNode = (ValueNode)Config.Root.GetPathNode("Flow/DefaultInterfaceLanguage");
				string langValue = langNode?.GetString();
				if (!string.IsNullOrWhiteSpace(langValue))
				{
					defaultLanguage = new CultureInfo(langValue);
				}
			}

			//wybór ustawienia
			if (defaultLanguage != null)
				CurrentCulture = defaultLanguage;
			else if (systemLanguage != null)
				CurrentCulture = systemLanguage;
			else
			{
				//jako awaryjne
				CurrentCulture = new CultureInfo("pl-PL");
			}

			return CurrentCulture;
		}

		public CultureInfo FindMatchingLang(string lang)
		{
			var culture = new CultureInfo(lang);
			var availableCultures = GetAvailableCultures();
			// Only the language part is compared: with a system culture of de-AT, an available
			// de-DE is returned.
			return availableCultures?.FirstOrDefault(x => x.TwoLetterISOLanguageName == culture.TwoLetterISOLanguageName);
		}
		#endregion
	}
}
