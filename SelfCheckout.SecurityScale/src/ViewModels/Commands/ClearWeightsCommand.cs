/*
 * Attendant command that removes the stored weights matching one PLU, quantity and weight value,
 * then re-requests that PLU's weights so subscribers receive the updated record. RequestArguments
 * bundles the three values because the command takes a single object parameter.
 */
using Core.Types;
using SelfCheckout.Engine.Interfaces.AttendantServices;
using SelfCheckout.SecurityScale.Interfaces;
using log4net;

namespace SelfCheckout.SecurityScale.ViewModels.Commands
{
    internal class ClearWeightsCommand : SecurityScaleItemManipulatingCommand
    {
        private readonly ILog logger = LogManager.GetLogger(typeof(ClearWeightsCommand));

        public ClearWeightsCommand(IAttendantService attendantService, IWeightManagementService weightManagementService)
            : base(attendantService, GetResource("ClearWeightsCommand"), SecurityScaleAccessRights.WeightOperations, weightManagementService)
        {
        }

        protected override void Execute(object parameter, object[] infos)
        {
            logger.InfoFormat("Attendant: Command triggered {0}", GetType().Name);

            var requestArguments = (RequestArguments)parameter;

            // The clear runs before the request, so the reloaded data already excludes the removed
            // weight.
            WeightManagementService.ClearWeights(requestArguments.Plu, requestArguments.Quantity, requestArguments.Weight);
            WeightManagementService.RequestWeights(requestArguments.Plu);
        }

        /// <summary>
        /// Immutable argument bundle. WeightManagementViewModel builds it from the scanned item's
        /// PLU and the selected weight's Quantity and Value.
        /// </summary>
        public class RequestArguments
        {
            public string Plu { get; }
            public Decimal3 Quantity { get; }
            public int Weight { get; }

            public RequestArguments(string plu, Decimal3 quantity, int weight)
            {
                Plu = plu;
                Quantity = quantity;
                Weight = weight;
            }
        }
    }
}
