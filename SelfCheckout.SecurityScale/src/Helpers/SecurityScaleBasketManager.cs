/*
 * Keeps the expected weight of the weighing bowl as a running sum of the items that were added,
 * plus weight that is not tied to any article. Each Add records an item under its PLU and quantity
 * and raises Weight. Remove takes one matching item back out and lowers Weight again.
 * GetBasketItems lets callers see the items recorded for one PLU and quantity. AddUnrelatedWeight
 * raises both Weight and UnrelatedWeight, so Weight includes the unrelated part.
 */
using SelfCheckout.Engine.Localization;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Entities;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Core.Types;
using SelfCheckout.CashRegister.Entities;

namespace SelfCheckout.SecurityScale.Helpers
{
    /// <summary>
    /// Keeps track of expected changes in the weighing bowl when
    /// articles are added to/removed from the basket.
    /// </summary>
    internal class SecurityScaleBasketManager : ISecurityScaleBasket
    {
        /// <summary>
        /// Two keys count as the same when both the PLU and the quantity match, so the same article
        /// sold in different quantities ends up in separate lists.
        /// </summary>
        private class BasketKey
        {
            #region Properties

            public string Plu { get; set; }
            public Decimal3 Quantity { get; set; }

            #endregion
        }

        /// <summary>
        /// Equality comparer for basket keys used in the dictionary.
        /// </summary>
        private class BasketKeyComparer : IEqualityComparer<BasketKey>
        {
            public bool Equals(BasketKey x, BasketKey y)
            {
                return (x.Plu == y.Plu) && (x.Quantity == y.Quantity);
            }

            /// <summary>
            /// Adds the two hashes together, so equal keys give equal hashes, as Equals requires. A
            /// null Plu would throw here.
            /// </summary>
            public int GetHashCode(BasketKey x)
            {
                return x.Plu.GetHashCode() + x.Quantity.GetHashCode();
            }
        }

        #region fields

        /// <summary>
        /// Map of PLU + Quantity -> basket items
        /// </summary>
        private readonly Dictionary<BasketKey, List<SecurityScaleBasketItem>> basket = new Dictionary<BasketKey, List<SecurityScaleBasketItem>>(new BasketKeyComparer());

        #endregion

        #region properties

        public int Weight { get; private set; }

        public int UnrelatedWeight { get; private set; }

        #endregion

        #region functions

        public void AddUnrelatedWeight(int weight)
        {
            UnrelatedWeight += weight;
            Weight += weight;
        }

        public void Add(string plu, Decimal3 quantity, int weight)
        {
            var bk = new BasketKey { Plu = plu, Quantity = quantity };
            List<SecurityScaleBasketItem> basketItems;
            // The first item for a PLU and quantity creates its list, and later items are
            // appended. Duplicates with the same weight are therefore kept side by side.
            if (!basket.TryGetValue(bk, out basketItems))
            {
                basketItems = new List<SecurityScaleBasketItem>();
                basket.Add(bk, basketItems);
            }

            basketItems.Add(new SecurityScaleBasketItem(plu, quantity, weight));

            Weight += weight;
        }

        public void Remove(string plu, Decimal3 quantity, int weight)
        {
            var bk = new BasketKey { Plu = plu, Quantity = quantity };
            List<SecurityScaleBasketItem> basketItems;
            if (basket.TryGetValue(bk, out basketItems))
            {
                // Only the first item with exactly this weight is removed. If neither the key nor
                // the weight is found, nothing changes and Weight stays as it was. A list that
                // becomes empty stays in the dictionary.
                var matchingBasketItem = basketItems.FirstOrDefault(bi => bi.SecurityWeight == weight);
                if (matchingBasketItem != null)
                {
                    basketItems.Remove(matchingBasketItem);
                    Weight -= weight;
                }
            }
        }

        public IReadOnlyList<SecurityScaleBasketItem> GetBasketItems(string plu, Decimal3 quantity)
        {
            var bk = new BasketKey { Plu = plu, Quantity = quantity };
            List<SecurityScaleBasketItem> basketItems;
            // An unknown key gets a fresh empty list that is not stored. A known key returns the
            // stored list itself, so later Add and Remove calls show through it.
            if (!basket.TryGetValue(bk, out basketItems))
            {
                basketItems = new List<SecurityScaleBasketItem>();
            }

            return basketItems;
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            foreach (var key in basket.Keys)
            {
                // Writes one line per key: the PLU right-aligned in 15 characters, the quantity
                // left-aligned in 5, then the recorded weights joined by commas. Keys whose lists
                // are empty still print, with nothing after the arrow.
                sb.AppendFormat("({0},{1}) -> {2}",
                    key.Plu.PadLeft(15),
                    key.Quantity.ToString(CultureInfo.InvariantCulture).PadRight(5),
                    string.Join(",", basket[key].Select(i => i.SecurityWeight.ToString(CultureInfo.InvariantCulture))));
                sb.AppendLine();
            }

            return sb.ToString();
        }

        #endregion
    }
}
