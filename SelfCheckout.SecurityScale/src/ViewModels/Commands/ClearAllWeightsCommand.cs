/*
 * Attendant command that deletes all stored weights for one PLU and then asks the weight
 * management service for that PLU's weights again, so subscribers get the refreshed record. The
 * parameter is the PLU string.
 */
using SelfCheckout.Engine.Interfaces.AttendantServices;
using SelfCheckout.SecurityScale.Interfaces;
using log4net;

namespace SelfCheckout.SecurityScale.ViewModels.Commands
{
    internal class ClearAllWeightsCommand : SecurityScaleItemManipulatingCommand
    {
        private readonly ILog logger = LogManager.GetLogger(typeof(ClearAllWeightsCommand));

        public ClearAllWeightsCommand(IAttendantService attendantService, IWeightManagementService weightManagementService)
            : base(attendantService, GetResource("ClearAllWeightsCommand"), SecurityScaleAccessRights.WeightOperations, weightManagementService)
        {
        }

        protected override void Execute(object parameter, object[] infos)
        {
            logger.InfoFormat("Attendant: Command triggered {0}", GetType().Name);

            string plu = (string)parameter;

            // Clearing comes before the request, so the reload reflects the removal rather than
            // the old weights.
            WeightManagementService.ClearWeights(plu);
            WeightManagementService.RequestWeights(plu);
        }
    }
}
