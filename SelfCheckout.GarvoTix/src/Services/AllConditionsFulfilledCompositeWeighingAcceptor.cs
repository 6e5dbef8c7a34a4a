/*
 * Accepts an unknown weighing only if every child acceptor agrees, stopping at the first refusal;
 * with no children it returns false.
 */
using SelfCheckout.GarvoTix.Entities;

namespace SelfCheckout.GarvoTix.Services
{
	internal class AllConditionsFulfilledCompositeWeighingAcceptor : CompositeWeighingAcceptor
	{
		public override bool CanAcceptUnknownWeighing(UnknownWeighingContext context)
		{
			var canAccept = false;
			foreach (var unknownWeighingUnmannedAcceptor in Acceptors)
			{
				canAccept = unknownWeighingUnmannedAcceptor.CanAcceptUnknownWeighing(context);

				if (!canAccept)
					break;
			}
			return canAccept;
		}
	}
}
