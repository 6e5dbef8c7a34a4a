/*
 * Base for attendant commands that change per-item weight data through the weight management
 * service. Subclasses receive a new DummyTaskExecutor instead of an injected one. Resource keys
 * use the same prefix as SecurityScaleCommand.
 */
using SelfCheckout.Engine.Interfaces.AttendantServices;
using SelfCheckout.Engine.ViewModels.Tools;
using SelfCheckout.SecurityScale.Interfaces;

namespace SelfCheckout.SecurityScale.ViewModels.Commands
{
    internal abstract class SecurityScaleItemManipulatingCommand : Engine.ViewModels.AttendantCommands.AttendantCommand
    {
        protected readonly IWeightManagementService WeightManagementService;
        protected SecurityScaleItemManipulatingCommand(IAttendantService attendantService, string displayName, string accessRightId, IWeightManagementService weightManagementService) : base(new DummyTaskExecutor(), attendantService, displayName, accessRightId)
        {
            WeightManagementService = weightManagementService;
        }

        protected static string GetResource(string resourceId)
        {
            // Gives the same "SecurityScale.AttendantCommand." prefix as
            // SecurityScaleCommand.GetResource, so both command families share one resource key
            // namespace.
            return "SecurityScale.AttendantCommand." + resourceId;
        }
    }
}
