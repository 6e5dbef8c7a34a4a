/*
 * Composite acceptor that accepts only when every child accepts. It stops at the first rejection,
 * so later children are not called.
 */
using SelfCheckout.SecurityScale.Contracts;
using SelfCheckout.SecurityScale.Contracts.Entities;

namespace SelfCheckout.SecurityScale.Services
{
    internal class AllConditionsFulfilledCompositeWeighingAcceptor : CompositeWeighingAcceptor
    {
        public override bool CanAcceptUnknownWeighing(UnknownWeighingContext context)
        {
            // The result starts false, so a composite with no children rejects.
            var result = false;
            foreach (var acceptor in Acceptors)
            {
                result = acceptor.CanAcceptUnknownWeighing(context);
                if (result == false)
                    break;
            }

            return result;
        }
    }
}
