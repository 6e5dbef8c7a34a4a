/*
 * Base for attendant commands that work against the security scale service. It stores the service
 * for subclasses and passes the task executor, display name and access right to AttendantCommand.
 */
using SelfCheckout.Base.Interfaces;
using SelfCheckout.Engine.Interfaces.AttendantServices;
using SelfCheckout.SecurityScale.Interfaces;

namespace SelfCheckout.SecurityScale.ViewModels.Commands
{
    internal abstract class SecurityScaleCommand : Engine.ViewModels.AttendantCommands.AttendantCommand
    {
        protected readonly ISecurityScaleService SecurityScaleService;

        protected SecurityScaleCommand(ITaskExecutor taskExecutor, IAttendantService attendantService, string displayName,
            string accessRightId, ISecurityScaleService securityScaleService) : base(taskExecutor, attendantService,
            displayName, accessRightId)
        {
            SecurityScaleService = securityScaleService;
        }

        /// <summary>
        /// Static so subclasses can call it inside their base constructor initializer, for example
        /// "SoftZeroCommand" becomes "SecurityScale.AttendantCommand.SoftZeroCommand".
        /// </summary>
        protected static string GetResource(string resourceId)
        {
            return "SecurityScale.AttendantCommand." + resourceId;
        }
    }
}
