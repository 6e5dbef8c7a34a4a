/*
 * Base for acceptors that combine child acceptors in the order Add received them; because it
 * implements the same interface, composites can nest.
 */
using SelfCheckout.GarvoTix.Entities;
using System.Collections.Generic;

namespace SelfCheckout.GarvoTix.Services
{
	internal abstract class CompositeWeighingAcceptor : IUnknownWeighingUnmannedAcceptor
	{
		protected readonly List<IUnknownWeighingUnmannedAcceptor> Acceptors = new List<IUnknownWeighingUnmannedAcceptor>();

		public void Add(IUnknownWeighingUnmannedAcceptor acceptor) => Acceptors.Add(acceptor);
		public abstract bool CanAcceptUnknownWeighing(UnknownWeighingContext context);		
	}
}
