/*
 * Passes both constructor values unchanged to the invalid-weighing base and adds only visitor
 * dispatch for its own type.
 */
using SelfCheckout.SecurityScale.Interfaces.Entities;

namespace SelfCheckout.SecurityScale.Interfaces.Events {
    public class SecurityScaleItemNotFoundEvent : SecurityScaleInvalidWeighingEvent {
        public override void Accept(ISecurityScaleEventVisitor visitor) {
            // Because this is typed as the subclass here, the compiler picks the Visit overload
            // that best matches this event type.
            visitor.Visit(this);
        }

        public SecurityScaleItemNotFoundEvent(int deltaWeight, SignalItemAddRequest addRequest) 
            : base(deltaWeight, addRequest) {}
    }
}
