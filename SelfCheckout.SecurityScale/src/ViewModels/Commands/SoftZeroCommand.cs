/*
 * Attendant command that runs a tare of the security scale through TareHelper, with the modal
 * dialog service passed along. A flag guarded by a lock makes a second Execute return at once
 * while a tare is already running. The command is offered only when the base checks pass and the
 * scale service has no pending transaction.
 */
using log4net;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.AttendantServices;
using SelfCheckout.SecurityScale.Helpers;
using SelfCheckout.SecurityScale.Interfaces;

namespace SelfCheckout.SecurityScale.ViewModels.Commands
{
    internal class SoftZeroCommand : SecurityScaleCommand
    {
        private readonly IModalDialogService dialogService;
        private readonly object syncRoot = new object();
        /// <summary>
        /// Read and written only inside lock(syncRoot), so the check and the set cannot interleave
        /// between threads.
        /// </summary>
        private bool tareInProgress;

        private readonly ILog logger = LogManager.GetLogger(typeof(SoftZeroCommand));

        public SoftZeroCommand(IAttendantService attendantService, ITaskExecutor taskExecutor, 
            ISecurityScaleService securityScaleService, IModalDialogService dialogService) 
            : base(taskExecutor, attendantService, GetResource("SoftZeroCommand"), 
                SecurityScaleAccessRights.WeightOperations, securityScaleService)
        {
            this.dialogService = dialogService;
        }

        public override bool CanExecute(object parameter)
        {
            // The base check is given null rather than the caller's parameter.
            return base.CanExecute(null) && !SecurityScaleService.IsPendingTransaction;
        }

        protected override void Execute(object parameter, object[] infos)
        {
            logger.InfoFormat("Attendant: Command triggered {0}", GetType().Name);
            // The flag is tested and set in one locked block, so of two concurrent Execute calls
            // only one reaches the tare.
            lock (syncRoot)
            {
                if (tareInProgress)
                {
                    return;
                }

                tareInProgress = true;
            }
            // The tare runs outside the lock, so the lock is held only while the flag is checked
            // or changed.
            TareHelper.Tare(SecurityScaleService, dialogService);
            lock (syncRoot)
            {
                tareInProgress = false;
            }
        }
    }
}
