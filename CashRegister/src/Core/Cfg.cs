/*
 * Exposes the application settings section "appConfig".
 */
using System.Configuration;

namespace CashRegister.Core
{
    internal static class Cfg
    {
        public static AppConfig App { get; private set; }


        static Cfg()
        {
            // This runs once, on first use of Cfg. App is null when the section is missing or of
            // another type, which the start-up configuration check reports.
            App = ConfigurationManager.GetSection("appConfig") as AppConfig;

        }
    }
}
