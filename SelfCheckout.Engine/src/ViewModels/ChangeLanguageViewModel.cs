/*
 * Builds the list of selectable languages from the cultures the translation source offers,
 * filtered and ordered by the Flow/AvailableLanguages config entry when that entry is present and
 * non-blank. Choosing a language runs the shared ChangeLanguage command, completes
 * TaskCompletionSource with the language string and closes the screen, so an awaiting caller
 * receives the choice. LanguageOption wraps one culture and derives a display code and a flag
 * resource key from the culture name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using Core.Configuration;
using log4net;
using SelfCheckout.Engine.Localization;
using SelfCheckout.Engine.ViewModels.Interfaces;
using SelfCheckout.Engine.ViewModels.Tools;
using System.Threading.Tasks;
using System.Globalization;
using System.Text.RegularExpressions;

namespace SelfCheckout.Engine.ViewModels
{
    [NavigationTarget("ChangeLanguage")]
    public class ChangeLanguageViewModel : Screen, IInputScreen<string>
    {
        public ChangeLanguageViewModel()
        {
            var cultures = TranslationSource.Instance.GetAvailableCultures();

            var cultureInfos = cultures as CultureInfo[] ?? cultures.ToArray();
            // With no available cultures Languages is never assigned and stays null.
            if (cultureInfos.Any())
            {
                Languages = new List<LanguageOption>();

                if (LanguagesDefinedInConfig)
                {
                    // The entry is lowercased, stripped of all whitespace and split on commas and
                    // semicolons; for example "en-US; de" becomes "en-us" and "de".
                    var langs = Regex.Replace(Config.Root["Flow"]["AvailableLanguages"].GetString().ToLower(), @"\s+", "").Split(',', ';');

                    foreach (var lang in langs)
                    {
                        var langCode = lang;

                        // A tag with a hyphen after its first character is cut to its first two
                        // characters, so "en-us" matches on "en"; tags without a hyphen are
                        // compared whole.
                        if(lang.IndexOf('-') > 0)
                        {
                            langCode = lang.Substring(0, 2);
                        }

                        // The first culture with that two-letter language name is used; codes with
                        // no matching culture are dropped, and a code listed twice is added twice.
                        var culture = cultureInfos.FirstOrDefault(x => x.TwoLetterISOLanguageName == langCode);

                        if (culture != null)
                        {
                            Languages.Add(new LanguageOption(culture));
                        }
                    }
                }
                else
                {
                    // Without a config entry every available culture is offered, in the order the
                    // translation source returns them.
                    foreach (var culture in cultureInfos)
                    {
                        Languages.Add(new LanguageOption(culture));
                    }
                }

                NotifyOfPropertyChange();
                NotifyOfPropertyChange(() => Languages);
            }

            TaskCompletionSource = new TaskCompletionSource<string>();
        }

        public void ChangeLanguage(string language)
        {
            if (Engine.Views.Controls.Commands.ChangeLanguage.CanExecute(language))
            {
                Engine.Views.Controls.Commands.ChangeLanguage.Execute(language);

                // TryClose is then called with null, so the override does not set the result a
                // second time on this path.
                TaskCompletionSource.SetResult(language);

                TryClose(null);
            }
        }

        public override void TryClose(bool? dialogResult = null)
        {
            // A non-null dialog result completes the task with its text, for example true gives
            // "True".
            if (dialogResult != null)
                TaskCompletionSource.SetResult($"{dialogResult}");
            base.TryClose(dialogResult);
        }

        static private bool LanguagesDefinedInConfig
        {
            get
            {
                // Each check guards the next lookup, so a missing root, Flow node or
                // AvailableLanguages node, or a blank value, means no config filter.
                return (Config.Root != null) &&
                       Config.Root.HasNode("Flow") &&
                       Config.Root["Flow"].HasNode("AvailableLanguages") &&
                       !string.IsNullOrWhiteSpace(Config.Root["Flow"]["AvailableLanguages"].GetString());
            }
        }

        public List<LanguageOption> Languages { get; }

        public TaskCompletionSource<string> TaskCompletionSource { get; }

        public string Message { get; set; }
        public string LocalizationKey { get; set; }
    }

    public class LanguageOption
    {
        readonly ILog logger = LogManager.GetLogger(typeof(ChangeLanguageViewModel));

        readonly CultureInfo culture;

        public LanguageOption(CultureInfo culture)
        {
            this.culture = culture;
        }

        public string Name
        {
            get { return culture.Name; }
        }

        public string Code
        {
            // For example a name of "de-DE" gives "DE", and a neutral name such as "fr" gives
            // "FR".
            get { return Name?.Split('-')?.First()?.ToUpper(); }
        }

        public string Flag
        {
            // The key is the title-cased language part of the culture name, so "de-DE" becomes
            // Images.Flags.De; if that resource is missing it falls back to Images.Flags.Empty
            // when that exists, otherwise null, and any exception is logged and yields null.
            get
            {
                string value = null;

                try
                {
                    var textInfo = CultureInfo.CurrentCulture.TextInfo;
                    string country = culture?.Name?.Split('-')?.First() ?? "empty";
                    string image = textInfo.ToTitleCase(country);
                    value = "Images.Flags." + image;

                    if (Application.Current.TryFindResource(value) == null)
                    {
                        string imageEmpty = "Images.Flags.Empty";

                        if (Application.Current.TryFindResource(imageEmpty) != null)
                        {
                            value = imageEmpty;
                        }
                        else
                        {
                            value = null;
                        }
                    }
                }
                catch (Exception e)
                {
                    logger.Error(e);
                    value = null;
                }

                return value;
            }
        }

        public bool HasFlag
        {
            // Builds the same key as Flag but without the Empty fallback or exception handling, so
            // it is true only when a culture-specific flag resource exists.
            get
            {
                var textInfo = CultureInfo.CurrentCulture.TextInfo;
                string country = culture?.Name?.Split('-')?.First() ?? "empty";
                string image = textInfo.ToTitleCase(country);
                string flag = "Images.Flags." + image;
                var obj = Application.Current.TryFindResource(flag);

                return obj != null;
            }
        }
    }
}
