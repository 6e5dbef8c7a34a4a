/*
 * Localized string store keyed by key and CultureInfo; it can also list the cultures it knows.
 */
using System.Collections.Generic;
using System.Globalization;

namespace SelfCheckout.Engine.Localization
{
    public interface IResManager
    {
        /// <summary>
        /// The value comes before the key here, so swapped arguments compile silently.
        /// </summary>
        void AddString(string value, string key, CultureInfo cultureInfo);

        string GetString(string key, CultureInfo currentCulture);

        IEnumerable<CultureInfo> GetAvailableCultures();
    }
}
