/*
 * Base for acceptors that combine other acceptors. Children are evaluated in the order Add was
 * called, and since a composite implements the same interface, composites can be nested.
 */
using SelfCheckout.SecurityScale.Contracts;
using SelfCheckout.SecurityScale.Contracts.Entities;
using System.Collections.Generic;

namespace SelfCheckout.SecurityScale.Services
{
    internal abstract class CompositeWeighingAcceptor : IUnknownWeighingUnmannedAcceptor
    {
        protected readonly List<IUnknownWeighingUnmannedAcceptor> Acceptors = new List<IUnknownWeighingUnmannedAcceptor>();

        public abstract bool CanAcceptUnknownWeighing(UnknownWeighingContext context);

        public void Add(IUnknownWeighingUnmannedAcceptor acceptor)
        {
            // There is no null or duplicate check, so an acceptor added twice is asked twice.
            Acceptors.Add(acceptor);
        }
    }
}
