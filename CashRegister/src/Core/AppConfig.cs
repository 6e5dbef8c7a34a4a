/*
 * The "appConfig" configuration section. It has the data folder path and the two API endpoints,
 * and each endpoint falls back to its declared default when the attribute is absent.
 */
using System;
using System.Configuration;

namespace CashRegister.Core
{
    internal class AppConfig : ConfigurationSection
    {
        [ConfigurationProperty("dataPath")]
        public string DataPath
        {
            get
            {
                // Environment variables are expanded, so "%APPDATA%\CR" becomes the user's full
                // application data path. A null or empty value is returned unchanged.
                var v = this["dataPath"]?.ToString();

                if (!String.IsNullOrEmpty(v)) return Environment.ExpandEnvironmentVariables(v);

                return v;
            }
            set
            {
                this["dataPath"] = value;
            }
        }

        [ConfigurationProperty("apiCmd", DefaultValue = "http://203.0.113.10:8088/er/cmd")]
        public string ApiCmd
        {
            get => (string)this["apiCmd"];
            set
            {
                this["apiCmd"] = value;
            }
        }

        [ConfigurationProperty("apiDoc", DefaultValue = "http://203.0.113.10:8088/er/doc")]
        public string ApiDoc
        {
            get => (string)this["apiDoc"];
            set
            {
                this["apiDoc"] = value;
            }
        }
    }
}
