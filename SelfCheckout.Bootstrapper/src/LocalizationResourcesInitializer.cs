/*
 * Reads every XML file in the Translations folder, which is relative to the current directory. The
 * culture comes from each file name, and each Text element's value is added under its key
 * attribute. The filled ResManager is then published to TranslationSource.
 */
using System.Globalization;
using System.IO;
using System.Xml.Linq;
using SelfCheckout.Engine.Localization;

namespace SelfCheckout.Bootstrapper
{
    /// <summary>
    /// Loads the translations shipped beside the program, Translations/{culture}.xml, each
    /// holding &lt;Text key="..."&gt;text&lt;/Text&gt; elements, into TranslationSource.
    /// </summary>
    public static class LocalizationResourcesInitializer
    {
        public static void Initialize()
        {
            var resManager = new ResManager();

            foreach (string file in Directory.GetFiles("Translations", "*.xml"))
            {
                // A file name that is not a valid culture name makes the CultureInfo constructor
                // throw, which stops initialization.
                var culture = new CultureInfo(Path.GetFileNameWithoutExtension(file));

                foreach (XElement text in XDocument.Load(file).Root.Elements("Text"))
                {
                    resManager.AddString(text.Value, (string)text.Attribute("key"), culture);
                }
            }

            TranslationSource.ResManager = resManager;
        }
    }
}
