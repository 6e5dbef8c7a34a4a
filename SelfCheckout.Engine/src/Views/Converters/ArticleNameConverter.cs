/*
 * Produces the display name of one receipt position from the first bound value. Loyalty account
 * lines show a translated loyalty card name, and long names are cut down to MaxLength. Loyalty
 * names come from the position's Info entries and the translation source, and fall back to the
 * article name whenever no translation is found.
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
    /// Gets the article name.
    /// article name gets truncated when MaxLenght is set and the amount of characters exeeds the max length.
    /// article name value will contain '(...)" when it does.
    /// </summary>
    public class ArticleNameConverter : MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// Suffix of the Info key whose value names the loyalty card kind, compared without regard
        /// to case.
        /// </summary>
        private const string Loyaltycardending = "loyaltycardsubtype";

        /// <summary>
        /// The ellipsis to add in articleNameb when it is too long.
        /// </summary>
        public string Ellipsis { get; set; } = "(...)";

        /// <summary>
        /// Gets or sets the maximum length.
        /// </summary>
        /// <value>
        /// The maximum length.
        /// </value>
        public int? MaxLength { get; set; }

        /// <inheritdoc />
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        /// <inheritdoc />
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var position = values[0] as ReceiptPosition;
            if(position == null)
            {
                return string.Empty;
            }

            // Only LoyaltyCardAccount lines take the loyalty name path; other types use the
            // article name directly.
            var articleName = IsLoyaltyCard(position) ? GetLoyaltyName(position) : position.Article.ArticleName;
            if(MaxLength.HasValue)
            {
                if(MaxLength.Value < articleName.Length)
                {
                    // With MaxLength 10 and the default Ellipsis, a 19-character name keeps its first
                    // 4 characters and gains " (...)", 10 characters in all. With MaxLength no more
                    // than one past the Ellipsis length, the whole name becomes the Ellipsis. A name
                    // no longer than MaxLength stays as it is.
                    articleName = MaxLength.Value > Ellipsis.Length + 1 ? articleName.Substring(0, MaxLength.Value - Ellipsis.Length - 1) + " " + Ellipsis : Ellipsis;
                }
            }

            return articleName;
        }

        private string GetLoyaltyName(ReceiptPosition position)
        {
            var loycardprovider = position.Info.Keys.FirstOrDefault(x => x.ToLower().EndsWith(Loyaltycardending));
            if (string.IsNullOrWhiteSpace(loycardprovider))
            {
                return position.Article.ArticleName;
            }

            // The Info value completes the translation key. A result equal to the key means no
            // translation exists, so the article name is used.
            var key = "loyaltycard." + position.Info[loycardprovider];
            var name = TranslationSource.Instance[key];

            if(name != key)
            {
                return name;
            }

            return position.Article.ArticleName;

        }

        private bool IsLoyaltyCard(ReceiptPosition position)
        {
            return position.Type == ReceiptPositionType.LoyaltyCardAccount;
        }

        /// <inheritdoc />
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
