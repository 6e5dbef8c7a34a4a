/*
 * Attendant command that sets or clears the light-item flag for one item, identified by PLU. It
 * then asks the weight management service to request that item's weights. Its argument is an
 * immutable RequestArguments pair passed as the command parameter.
 */
using log4net;
using SelfCheckout.Engine.Interfaces.AttendantServices;
using SelfCheckout.SecurityScale.Interfaces;

namespace SelfCheckout.SecurityScale.ViewModels.Commands
{
    internal class UpdateLightItemFlagCommand : SecurityScaleItemManipulatingCommand
    {
        private readonly ILog logger = LogManager.GetLogger(typeof(UpdateLightItemFlagCommand));
        public UpdateLightItemFlagCommand(IAttendantService attendantService, IWeightManagementService weightManagementService) : base(attendantService, GetResource("UpdateLightItemFlagCommand"), SecurityScaleAccessRights.WeightOperations, weightManagementService)
        {
        }

        protected override void Execute(object parameter, object[] infos)
        {
            logger.InfoFormat("Attendant: Command triggered {0}", GetType().Name);
            // The parameter must be a RequestArguments. Any other type throws
            // InvalidCastException, and null leads to a NullReferenceException on args.Plu.
            var args = (RequestArguments) parameter;
            WeightManagementService.UpdateLightItem(args.Plu, args.NewLightItemFlag);
            // Weights for the same PLU are requested right after the flag change. For example,
            // RequestArguments("123", true) updates item 123 and then requests its weights.
            WeightManagementService.RequestWeights(args.Plu);
        }

        /// <summary>
        /// Immutable arguments that callers build and pass as the command parameter.
        /// </summary>
        public class RequestArguments
        {
            public string Plu { get; }
            public bool NewLightItemFlag { get; }

            public RequestArguments(string plu, bool newLightItemFlag)
            {
                Plu = plu;
                NewLightItemFlag = newLightItemFlag;
            }
        }
    }
}
