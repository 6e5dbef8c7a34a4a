/*
 * Counts the receipt positions bound to it, skipping the two loyalty card position types, so a
 * screen can show how many articles are on the receipt.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Engine.Localization;

namespace SelfCheckout.Engine.Views.Converters
{
    /// <summary>
    /// Gets the article count excluding loyalty card lines.
    /// </summary>
    public class ArticleCountConverter : MarkupExtension, IValueConverter
    {
        /// <inheritdoc />
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        /// <inheritdoc />
        /// <summary>
        /// Return the amount of articles.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a List<ReceiptPosition> is counted. Null, an empty list or any other collection
            // type gives 0.
            var positions = value as System.Collections.Generic.List<ReceiptPosition>;
            if (positions != null && positions.Count > 0)
            {
                // For example, three article lines plus one LoyaltyCardAccount line give 3.
                return positions.Count(x => !IsLoyaltyCard(x.Type));
            }

            return 0;
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Both the schema/processing and the account loyalty line types are left out of the count.
        /// </summary>
        private bool IsLoyaltyCard(ReceiptPositionType type)
        {
            return type == ReceiptPositionType.LoyaltyCardSchemaOrProcessing || type == ReceiptPositionType.LoyaltyCardAccount;
        }
    }
}
