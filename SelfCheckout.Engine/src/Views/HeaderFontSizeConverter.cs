/*
 * Picks a font size for header text so that all of its lines fit a fixed height. It is a one-way
 * binding converter, and it doubles as a XAML markup extension that returns itself.
 */
#region

using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;

#endregion

namespace SelfCheckout.Engine.Views {
    public class HeaderFontSizeConverter : MarkupExtension, IValueConverter {
        public HeaderFontSizeConverter() {
            ComponentHeight = 120;
            DefaultFontSize = 48;
            Margin = 10;
        }

        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // A null value becomes an empty string, so it counts as one line.
            var count = System.Convert.ToString(value).Count(c => c == '\n') + 1;

            // The first line takes DefaultFontSize and each further line takes 1.35 times it. With
            // the defaults, 100 units are free. One line needs 48 and keeps 48. Two lines need
            // 112.8, so the size becomes 100/2.35, truncated to 42.
            if ((DefaultFontSize + (count - 1)*DefaultFontSize*1.35) > ComponentHeight - 2*Margin) {
                return (int) ((ComponentHeight - 2*Margin)/(1 + (count - 1)*1.35));
            }
            return DefaultFontSize;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotImplementedException();
        }

        public double ComponentHeight { get; set; }

        public int DefaultFontSize { get; set; }

        public double Margin { get; set; }
    }
}
