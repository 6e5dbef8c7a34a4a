/*
 * Builds the entities and waits that the security-scale tests share. Receipt makes an article, a
 * receipt position, a receipt and an add request from a PLU and a quantity, filling every other
 * constructor argument with fixed values. Scale.WaitFor reads a blocking collection, fed by an
 * observer, until a wanted item appears.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.SecurityScale.Interfaces.Entities;
using PluInputMode = global::CashRegister.Entities.PluInputMode;

namespace SelfCheckout.SecurityScale.Tests
{
    internal static class Scale
    {
        /// <summary>Waits up to 5 s in all for an item that matches, dropping the others.</summary>
        public static bool WaitFor<T>(BlockingCollection<T> items, Func<T, bool> match)
        {
            var until = DateTime.Now.AddSeconds(5);
            T item;
            // Each take waits only for the time left, so the 5 s bound holds across many items.
            // Math.Max keeps the timeout from going negative, which TryTake rejects. Items that do
            // not match are consumed: with 100 then 350 queued and a match on 350, the 100 is
            // dropped and the call returns true.
            while (items.TryTake(out item, TimeSpan.FromTicks(Math.Max(0, (until - DateTime.Now).Ticks))))
            {
                if (match(item))
                {
                    return true;
                }
            }

            return false;
        }
    }

    internal static class Receipt
    {
        public static Article Article(string securityWeightClass = "", int securityWeight = 0, ProductTypeCode type = default(ProductTypeCode))
        {
            return new Article(1, "Beans", type, "pcs", false, securityWeightClass, 0, 0, 0,
                false, false, securityWeight, false, 199, string.Empty, false, false, 199);
        }

        public static ReceiptPosition Position(string plu, long quantity, Article article = null)
        {
            // The line total is 199 * quantity / 1000 in integer arithmetic, so quantity 1000
            // gives 199 and 500 gives 99.
            return new ReceiptPosition(1, plu, plu, default(ReceiptPositionType), article ?? Article(), quantity, 199, 199 * quantity / 1000, 0, 0, false, null);
        }

        public static SelfCheckout.CashRegister.Entities.Receipt Of(params ReceiptPosition[] positions)
        {
            return new SelfCheckout.CashRegister.Entities.Receipt(DateTime.Now, positions, 1, 0, 199,
                new ReceiptPayments(new List<ReceiptPayment>(), new List<ReceiptPaymentAsDiscount>(), 0, 0), DateTime.Now, 1, null,
                true, false, false, true, false, null, new PromotionRealizationReport(new List<PromotionRealization>()));
        }

        public static SignalItemAddRequest AddRequest(string plu, long quantity, Article article = null)
        {
            // Wraps one position in an add request marked as scanned, the shape the engine signals
            // for an item add.
            return new SignalItemAddRequest(new List<ReceiptPosition> { Position(plu, quantity, article) }, PluInputMode.Scanner, null);
        }
    }
}
