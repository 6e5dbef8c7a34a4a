/*
 * Accepts an unknown weighing as soon as one child acceptor agrees, checking them in insertion
 * order; with no children it returns false.
 */
using SelfCheckout.GarvoTix.Entities;

namespace SelfCheckout.GarvoTix.Services
{
	internal class AnyConditionFulfilledCompositeWeighingAcceptor : CompositeWeighingAcceptor
	{
		public override bool CanAcceptUnknownWeighing(UnknownWeighingContext context)
		{
			var canAccept = false;
			foreach (var unknownWeighingUnmannedAcceptor in Acceptors)
			{
				canAccept = unknownWeighingUnmannedAcceptor.CanAcceptUnknownWeighing(context);

				if (canAccept)
					break;
			}
			return canAccept;
		}
	}
}
