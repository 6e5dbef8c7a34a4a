using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using SelfCheckout.CashRegister.Entities;

namespace SelfCheckout.Engine.Localization
{
    public class LangConverter : MarkupExtension, IMultiValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null || values.Length==0)
            {
                return string.Empty;
            }
            var text = System.Convert.ToString(values[0]);
            if (string.IsNullOrWhiteSpace(text))
            {
                return string.Empty;
            }
            
            var result = TranslationSource.Instance[text];
            
            // this may happen if you localize the scomessages cause ScoMessage is enum Type...hard to check while translating since you have to check the translation source of an actual running sco
            ScoMessage scoMessage;
            if (text == result && Enum.TryParse(text, true, out scoMessage))  //the text was not found and it is a ScoMessage
            {
                var prefixedKey = "ScoMessage." + text;
                var prefixedResult = TranslationSource.Instance[prefixedKey];  //try again after we add the prefix
                if (prefixedResult != prefixedKey)
                {
                    result = prefixedResult;
                }

            }
            
            return result;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
