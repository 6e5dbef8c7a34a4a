/*
 * Conductor that holds the message shown on the customer security scale panel and raises a change
 * notification whenever that message is replaced. DisplayMessage carries the article and builds a
 * description suffix from its weight, quantity and details.
 */
using Caliburn.Micro;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Engine.ViewModels.Tools;
using Core.Types;
using SelfCheckout.Engine.Localization;

namespace SelfCheckout.SecurityScale.ViewModels
{
    [NavigationTarget(SecurityScaleNavigationTargets.CustomerSecurityScale)]
    internal class CustomerSecurityScalePanelViewModel : Conductor<IScreen>.Collection.AllActive
    {
        private DisplayMessage displayMessage;

        public DisplayMessage Message
        {
            get
            {
                return displayMessage;
            }
            set
            {
                displayMessage = value;

                // Notifies even when the same instance is assigned again, so the view refreshes on
                // every set.
                NotifyOfPropertyChange();
            }
        }

        public class DisplayMessage
        {
            public Article Article { get; set; }
            /// <summary>
            /// Each part is added only when present: a positive weight, a positive quantity
            /// formatted with N0, and non-blank details on a new line. Example: weight 0.5 and
            /// details "Fragile" give " (0.5 &lt;weight unit&gt;)\nFragile". With nothing set, the
            /// result is empty.
            /// </summary>
            public string ArticleDescription
            {
                get
                {
                    var articleDescription = string.Empty;

                    if (ArticleWeight != null && ArticleWeight > 0)
                    {
                        articleDescription += $" ({ArticleWeight} {TranslationSource.Instance["SecurityScale.Article.SellUnit.Weight"]})";
                    }

                    if (ArticleQuantity != null && (decimal)ArticleQuantity.Value > 0)
                    {
                        articleDescription += $" ({ArticleQuantity:N0} {TranslationSource.Instance["SecurityScale.Article.SellUnit.Quantity"]})";
                    }
                    if (!string.IsNullOrWhiteSpace(ArticleDetails))
                    {
                        articleDescription += $"\n{ArticleDetails}";
                    }

                    return articleDescription;
                }
            }

            public decimal? ArticleWeight { get; set; }
            public Decimal3? ArticleQuantity { get; set; }
            public string ArticleDetails { get; set; }

            public string Message { get; set; }
            public object[] MessageArgs { get; set; }
        }
    }

}
