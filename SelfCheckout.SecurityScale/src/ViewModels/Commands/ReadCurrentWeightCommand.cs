/*
 * Attendant command that asks the security scale service to read the current weight, after logging
 * the trigger. It requires the WeightOperations access right, ignores its parameter and returns no
 * value itself.
 */
using SelfCheckout.Base.Interfaces;
using SelfCheckout.Engine.Interfaces.AttendantServices;
using SelfCheckout.SecurityScale.Interfaces;
using log4net;

namespace SelfCheckout.SecurityScale.ViewModels.Commands
{
    internal class ReadCurrentWeightCommand : SecurityScaleCommand
    {
        private readonly ILog logger = LogManager.GetLogger(typeof(ReadCurrentWeightCommand));

        public ReadCurrentWeightCommand(IAttendantService attendantService, ITaskExecutor taskExecutor, ISecurityScaleService securityScaleService)
            : base(taskExecutor, attendantService, GetResource("ReadCurrentWeightCommand"), SecurityScaleAccessRights.WeightOperations, securityScaleService)
        {
        }

        protected override void Execute(object parameter, object[] infos)
        {
            logger.InfoFormat("Attendant: Command triggered {0}", GetType().Name);

            SecurityScaleService.ReadCurrentWeight();
        }
    }
}
