/*
 * Item-manipulating event that carries an optional tolerance for a PLU.
 */
using JetBrains.Annotations;

namespace SelfCheckout.SecurityScale.Contracts.Events
{
    public class SecurityScaleItemModifyToleranceEvent : SecurityScaleItemManipulatingEvent
    {
        public int? Tolerance { get; }

        public override void Accept(ISecurityScaleEventVisitor visitor)
        {
            visitor.Visit(this);
        }

        public SecurityScaleItemModifyToleranceEvent([NotNull] string articlePlu, int? tolerance)
            : base(articlePlu)
        {
            Tolerance = tolerance;
        }

        /// <summary>
        /// The PLU-only constructor stores a null tolerance. A value passed to the other
        /// constructor, zero included, is kept as given.
        /// </summary>
        public SecurityScaleItemModifyToleranceEvent([NotNull] string articlePlu)
            : this(articlePlu, null)
        {
        }
    }
}
