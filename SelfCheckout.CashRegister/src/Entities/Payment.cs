/*
 * Holds one payment option as an immutable record. The constructor stores every argument as given,
 * without checks, and exposes it through get-only properties. ToString gives a short label for
 * logs.
 */
using System.Collections.Generic;
using Core.Resources;
using Core.Types;

namespace SelfCheckout.CashRegister.Entities
{
    /// <summary>
    /// A payment the customer can choose, as registered from the payments repository.
    /// </summary>
    public class Payment
    {
        [NotNull]
        public string Id { get; }

        public PaymentType Type { get; }

        [NotNull]
        public IMultiLangString Name { get; }

        [NotNull]
        public IMultiLangString ShortName { get; }

        [CanBeNull]
        public string ImageResourceId { get; }

        public bool HideMessages { get; }

        public bool IsDelegated { get; }

        [NotNull]
        public IAddPaymentStrategy AddStrategy { get; }

        [NotNull]
        public IReadOnlyList<string> Annotations { get; }

        public Payment([NotNull] string id, PaymentType type, [NotNull] IMultiLangString name, [NotNull] IMultiLangString shortName,
            [CanBeNull] string imageResourceId, bool hideMessages, bool isDelegated, [NotNull] IAddPaymentStrategy addStrategy,
            [NotNull] List<string> annotations)
        {
            Id = id;
            Type = type;
            Name = name;
            ShortName = shortName;
            ImageResourceId = imageResourceId;
            HideMessages = hideMessages;
            IsDelegated = isDelegated;
            AddStrategy = addStrategy;
            // The list is kept by reference behind the read-only interface, so a caller still
            // holding the List can change what Annotations shows.
            Annotations = annotations;
        }

        public override string ToString()
        {
            // Type prints through PaymentType.ToString, which prints the Code name, so Id "C1"
            // with Code.Card gives "C1 (Card)".
            return $"{Id} ({Type})";
        }
    }
}
