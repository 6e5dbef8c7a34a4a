/*
 * Attendant command that voids the whole receipt through the articles service. The command path
 * takes a Context and passes the attendant's information with VoidRequester.VoidReceiptCommand,
 * while the parameterless Execute voids for VoidRequester.System and returns the task. CanExecute
 * requires the base access check, an unlocked workstation, a state outside Offline, Closed and
 * AwaitingCustomer, and no payment in progress.
 */
using System;
using System.Collections.Generic;
using log4net;
using Core.Types;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.CashRegister;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.AttendantServices;
using SelfCheckout.Engine.Services.Interfaces;


namespace SelfCheckout.Engine.ViewModels.AttendantCommands
{
    public class VoidTransactionCommand : AttendantCommand
    {
        #region ctor

        private readonly IArticlesService articlesService;
        private readonly IScoStateService scoStateService;
        private readonly IPaymentService paymentService;
        private readonly IModalDialogService dialogService;
        /// <summary>
        /// SCO states in which the transaction cannot be voided.
        /// </summary>
        private readonly List<ScoStateType> statesNotAllowingVoiding = new List<ScoStateType>{ ScoStateType.Offline, ScoStateType.Closed, ScoStateType.AwaitingCustomer };
        private readonly ILog logger = LogManager.GetLogger(typeof(VoidTransactionCommand));

        public VoidTransactionCommand(
            IArticlesService articlesService,
            IAttendantService attendantService,
            IScoStateService scoStateService,
            IPaymentService paymentService,
            ITaskExecutor taskExecutor,
            IModalDialogService dialogService
        )
            : base(taskExecutor, attendantService, AccessRightIds.VoidTransactionScoRight)
        {
            // Only SCO state changes raise the IsEnabled notification; a change in payment
            // handling alone raises none here.
            scoStateService.AsObservable().Subscribe(x =>
            {   //on each sco state change
                OnPropertyChanged(nameof(IsEnabled));
            });
            this.articlesService = articlesService;
            this.scoStateService = scoStateService;
            this.paymentService = paymentService;
            this.dialogService = dialogService;
        }

        #endregion

        #region command

        protected override void Execute(object parameter, object[] infos)
        {
            logger.Info("Attendant: Void transaction");
            // A parameter that is not a Context does nothing, via the as-cast.
            var context = parameter as Context;
            if (context != null)
            {
                articlesService.VoidReceipt(VoidRequester.VoidReceiptCommand, dialogService, context.AttendantInformation);
            }

        }

        /// <summary>Voids the receipt at once, its cancellation being decided already (the abandoned receipt's).</summary>
        public System.Threading.Tasks.Task Execute()
        {
            logger.Info("Void transaction");
            // Calls the service directly without CanExecute, so none of the command's checks apply
            // on this path.
            return articlesService.VoidReceipt(VoidRequester.System, dialogService);
        }

        public override bool CanExecute(object parameter)
        {
            if (!base.CanExecute(parameter))
            {
                return false;
            }

            // A locked workstation blocks voiding whatever the state type.
            if (scoStateService.CurrentState.WorkstationMode == ScoStateWorkstationMode.Locked)
            {
                return false;
            }

            if (statesNotAllowingVoiding.Contains(scoStateService.CurrentState.Type))
            {
                return false;
            }

            // A payment in progress blocks voiding.
            if (paymentService.HandlingPayment)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Evaluated with a null parameter on each read.
        /// </summary>
        public override bool IsEnabled => CanExecute(null);

        public class Context : ExecutionContext
        {
            public Context([NotNull] AttendantInformation attendantInformation) : base(attendantInformation)
            {
            }
        }

        #endregion
    }
}
