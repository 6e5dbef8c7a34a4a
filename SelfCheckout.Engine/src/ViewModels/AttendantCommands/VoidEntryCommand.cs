/*
 * Attendant command that voids one receipt position, chosen by its index, through the articles
 * service. CanExecute checks the access right via the base class, then the index, the position's
 * type, payment handling, the SCO state, the receipt processing state and a busy flag. Both
 * service subscriptions raise an IsEnabled change on each update, so the state is re-queried.
 * Execute runs the void on the task executor, marking the command busy and showing an in-progress
 * display name until the void finishes or fails.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using log4net;
using Core.Types;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.CashRegister;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.CashRegister.Events;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.AttendantServices;
using SelfCheckout.Engine.Services.Interfaces;

namespace SelfCheckout.Engine.ViewModels.AttendantCommands
{
    public class VoidEntryCommand : AttendantCommand
    {
        #region private members

        private readonly IArticlesService articleService;
        private readonly LorleRelRegisterService cashRegisterService;
        private readonly IPaymentService paymentService;
        private readonly IScoStateService scoStateService;
        private readonly ITaskExecutor taskExecutor;

        /// <summary>
        /// Positions of these types cannot themselves be voided.
        /// </summary>
        private readonly List<ReceiptPositionType> notAllowedReceiptPositionTypes = new List<ReceiptPositionType>
        {
            ReceiptPositionType.CloseReceipt,
            ReceiptPositionType.VoidReceipt,
            ReceiptPositionType.VoidPosition
        };
        /// <summary>
        /// The only SCO states in which a position may be voided.
        /// </summary>
        private readonly List<ScoStateType> scoStatesThatAllowExecution = new List<ScoStateType>
        {
            ScoStateType.ReceiptIdle,
            ScoStateType.ReceiptAddArticle
        };
        private readonly IDisposable cashRegisterServiceObserver;
        private readonly IDisposable scoStateServiceObserver;
        /// <summary>
        /// Guards processing and the DisplayName swap, which the executed task writes while
        /// CanExecute reads them.
        /// </summary>
        private readonly object syncRoot = new object();
        private bool processing;

        private readonly ILog logger = LogManager.GetLogger(typeof(VoidEntryCommand));

        #endregion

        #region constructor

        public VoidEntryCommand(
            IAttendantService attendantService,
            IArticlesService articleService,
            LorleRelRegisterService cashRegisterService,
            IPaymentService paymentService,
            ITaskExecutor taskExecutor, 
            IScoStateService scoStateService)
            : base(taskExecutor, attendantService, AccessRightIds.VoidEntryScoRight)
        {
            this.articleService = articleService;
            this.cashRegisterService = cashRegisterService;
            this.paymentService = paymentService;
            this.scoStateService = scoStateService;
            this.taskExecutor = taskExecutor;

            cashRegisterServiceObserver = cashRegisterService.AsObservable().Subscribe(change =>
            {
                OnPropertyChanged(nameof(IsEnabled));
            });

            scoStateServiceObserver = scoStateService.AsObservable().Subscribe(stateChange =>
            {
                OnPropertyChanged(nameof(IsEnabled));
            });
        }

        #endregion

        #region command

        protected override void Execute(object parameter, object[] infos)
        {
            logger.Info("Attendant: Void item");
            // Execute takes a Context carrying the index, unlike CanExecute, which parses the
            // parameter itself; a parameter of another type makes the cast throw.
            var context = (Context) parameter;
            taskExecutor.ExecuteAsync(async () =>
            {
                // Captured before the swap so the finally block can restore it.
                string previousDisplayName = DisplayName;

                lock (syncRoot)
                {
                    processing = true;
                    DisplayName = "button.cancellingInProgress";
                    OnPropertyChanged(nameof(IsEnabled));
                }

                try
                {
                    // No receipt means there is nothing to void.
                    ReceiptPosition positionToVoid = cashRegisterService.Receipt?.Positions[context.PositionIndex];
                    if (positionToVoid != null)
                    {
                        // Awaited so the finally block runs only after the void has completed or
                        // thrown.
                        await articleService.VoidReceiptPosition(VoidRequester.VoidReceiptPositionCommand, positionToVoid, context.AttendantInformation);
                    }
                }
                finally
                {
                    // Runs even when the void throws, so the command never stays busy or keeps the
                    // in-progress name.
                    lock (syncRoot)
                    {
                        processing = false;
                        DisplayName = previousDisplayName;
                        OnPropertyChanged(nameof(IsEnabled));
                    }
                }
            });
        }

        public override bool IsEnabled => CanExecute(null);

        public override bool CanExecute(object parameter)
        {
            if (!base.CanExecute(parameter))
            {
                return false;
            }

            int position;
            // The parameter is formatted and parsed as an int, e.g. 2 or "2" gives 2; null,
            // non-numeric or negative values disable the command.
            if (parameter == null || !int.TryParse($"{parameter}", out position) || position < 0)
            {
                return false;
            }

            // The index must fall inside the receipt, e.g. with 3 positions only 0 to 2 pass.
            if (cashRegisterService.Receipt == null || cashRegisterService.Receipt.Positions.Count <= position)
            {
                return false;
            }

            ReceiptPosition rp = cashRegisterService.Receipt.Positions[position];

            if (notAllowedReceiptPositionTypes.Contains(rp.Type))
            {
                return false;
            }

            if (paymentService.HandlingPayment)
            {
                return false;
            }

            if (!scoStatesThatAllowExecution.Contains(scoStateService.CurrentState.Type))
            {
                return false;
            }

            // A receipt in the Close processing state cannot have positions voided.
            if (cashRegisterService.ReceiptProcessingState == ReceiptProcessingState.Close)
            {
                return false;
            }

            //check if the receipt position is in the list of receipt addition data
            if (scoStateService.CurrentState.Type == ScoStateType.ReceiptAddArticle &&
                !scoStateService.CurrentState.ProcessingPositions.Select((rpd, index) => cashRegisterService.Receipt.Positions.IndexOf(rpd)).Any(nr => nr == position)
               )
            {
                // Each processing position is mapped to its index in the receipt, e.g. processing
                // positions at indexes 4 and 5 let only index 4 or 5 through; IndexOf gives -1 for
                // one not in the receipt, which never matches.
                return false;
            }

            lock (syncRoot) // handle busy
            {
                // False while a void from this instance is still running.
                return !processing;
            }
        }

        /// <summary>
        /// Execution context for Execute: the attendant plus the index into the receipt's
        /// Positions.
        /// </summary>
        public class Context : ExecutionContext
        {
            public Context(
                [NotNull] AttendantInformation attendantInformation,
                int positionIndex) : base(attendantInformation)
            {
                PositionIndex = positionIndex;
            }

            public int PositionIndex { get; }
        }

        #endregion
    }
}
