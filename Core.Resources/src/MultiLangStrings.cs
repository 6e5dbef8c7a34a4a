/*
 * Text that can be shown in several languages. GetText gives the text for a culture (null means
 * the current one); GetTranslationIfExistsOrNull gives null where that culture has no text.
 */
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;

namespace Core.Resources
{
    public interface IMultiLangString
    {
        string GetText(CultureInfo cultureInfo = null);

        string GetTranslationIfExistsOrNull(CultureInfo cultureInfo);
    }

    public sealed class MultiLangStringEmpty : IMultiLangString
    {
        public static readonly IMultiLangString Value = new MultiLangStringEmpty();

        private MultiLangStringEmpty()
        {
        }

        public string GetText(CultureInfo cultureInfo = null) => string.Empty;

        public string GetTranslationIfExistsOrNull(CultureInfo cultureInfo) => string.Empty;
    }

    /// <summary>
    /// The same text in every culture.
    /// </summary>
    public class NonTranslatableString : IMultiLangString
    {
        private readonly string _text;

        public NonTranslatableString(string text)
        {
            _text = text;
        }

        public string GetText(CultureInfo cultureInfo = null) => _text;

        public string GetTranslationIfExistsOrNull(CultureInfo cultureInfo) => _text;
    }

    /// <summary>
    /// Formats the inner text of each culture with the arguments.
    /// </summary>
    public class MultiLangStringWithParams : IMultiLangString
    {
        private readonly IMultiLangString _inner;
        private readonly object[] _args;

        public MultiLangStringWithParams(IMultiLangString inner, object[] args)
        {
            _inner = inner;
            _args = args;
        }

        public string GetText(CultureInfo cultureInfo = null)
        {
            return Format(_inner.GetText(cultureInfo), cultureInfo);
        }

        public string GetTranslationIfExistsOrNull(CultureInfo cultureInfo)
        {
            return Format(_inner.GetTranslationIfExistsOrNull(cultureInfo), cultureInfo);
        }

        private string Format(string text, CultureInfo cultureInfo)
        {
            return text == null ? null : string.Format(cultureInfo ?? CultureInfo.CurrentCulture, text, _args);
        }
    }

    public static class JsonMultiLangStringFactory
    {
        /// <summary>
        /// A JSON object of culture name to text for the cultures that have one, or the plain text
        /// of the current culture when none has.
        /// </summary>
        public static string ToJsonOrDefaultString(IMultiLangString message, CultureInfo[] cultures)
        {
            var texts = new Dictionary<string, string>();
            foreach (var culture in cultures)
            {
                var text = message.GetTranslationIfExistsOrNull(culture);
                if (text != null)
                {
                    texts[culture.Name] = text;
                }
            }
            return texts.Count == 0 ? message.GetText() : JsonConvert.SerializeObject(texts);
        }
    }
}
