/*
 * Attendant command that sets or clears the weight tolerance of one item. It takes a PLU and an
 * optional tolerance and then requests that item's weights again. A null tolerance clears the
 * stored tolerance instead of setting a value.
 */
using log4net;
using SelfCheckout.Engine.Interfaces.AttendantServices;
using SelfCheckout.SecurityScale.Interfaces;

namespace SelfCheckout.SecurityScale.ViewModels.Commands
{
    internal class UpdateToleranceCommand : SecurityScaleItemManipulatingCommand
    {
        private readonly ILog logger = LogManager.GetLogger(typeof(UpdateToleranceCommand));
        public UpdateToleranceCommand(IAttendantService attendantService, IWeightManagementService weightManagementService) : base(attendantService, GetResource("UpdateToleranceCommand"), SecurityScaleAccessRights.WeightOperations, weightManagementService)
        {
        }

        protected override void Execute(object parameter, object[] infos)
        {
            logger.InfoFormat("Attendant: Command triggered {0}", GetType().Name);
            // Like the light-item command, a parameter of another type throws InvalidCastException
            // and null throws on first use.
            var args = (RequestArguments) parameter;
            // For example, a tolerance of 5 calls UpdateTolerance(plu, 5), while null calls
            // ClearTolerance(plu).
            if (args.Tolerance.HasValue)
            {
                WeightManagementService.UpdateTolerance(args.Plu, args.Tolerance.Value);
            }
            else
            {
                WeightManagementService.ClearTolerance(args.Plu);
            }
            // The weights are requested in both branches, after the tolerance has been updated or
            // cleared.
            WeightManagementService.RequestWeights(args.Plu);
        }

        public class RequestArguments
        {
            public string Plu { get;}
            public int? Tolerance { get; }

            public RequestArguments(string plu, int? tolerance)
            {
                Plu = plu;
                Tolerance = tolerance;
            }
        }
    }
}
