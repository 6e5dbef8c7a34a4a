/*
 * Exposes lane-level attendant actions to the attendant panel as Can guard and action pairs that
 * forward to commands taken from the injected set. These cover opening and closing the line, cash
 * deposit and withdrawal, blocking, shutdown, reboot and training. A subscription to lane state
 * changes keeps CashRegisterOpen current and refreshes every bound property so the guards follow
 * the lane; it lives until the screen is closed. The Host setter hooks most commands so the host
 * panel closes before they execute. Showing the register's service menu is handled directly: it
 * checks for an open receipt, then runs a blocking special operation on a background task while
 * the main window is minimized and a status screen is shown.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Caliburn.Micro;
using log4net;
using SelfCheckout.CashRegister;
using SelfCheckout.CashRegister.Messages;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.AttendantServices;
using SelfCheckout.Engine.Services.AttendantServices;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.ViewModels.AttendantCommands;
using SelfCheckout.Engine.ViewModels.Tools;

#endregion

namespace SelfCheckout.Engine.ViewModels
{
    public class AttendantWorkstationPanelViewModel : Conductor<IScreen>.Collection.AllActive,
        IAttendantPanelPluginViewModel
    {
        #region Private fields

        private static readonly ILog Logger = LogManager.GetLogger(typeof(AttendantWorkstationPanelViewModel));
        private AttendantPanelViewModel host;
        /// <summary>
        /// Handle for the lane state subscription made in the constructor; disposed only when the
        /// screen deactivates with close set.
        /// </summary>
        private readonly IDisposable facadeSubscription;
        private bool cashRegisterOpen;
        private readonly IAttendantService attendantService;
        private readonly LorleRelRegisterService registerFacade;
        private readonly IModalDialogService dialogService;
        #endregion

        #region Constructor
        /// <summary>
        /// Commands are looked up by type and First throws if one is missing, so every listed
        /// command type must be present in the injected set.
        /// </summary>
        public AttendantWorkstationPanelViewModel(IEnumerable<AttendantCommand> attendantCommands,
            IAttendantService attendantService, IObservable<ScoStateChange> scoStateChange,
            LorleRelRegisterService registerFacade, IModalDialogService dialogService)
        {
            this.attendantService = attendantService;
            this.registerFacade = registerFacade;
            this.dialogService = dialogService;

            OpenLineCommand = attendantCommands.OfType<OpenLineCommand>().First();
            OpenLineInAssistedModeCommand = attendantCommands.OfType<OpenLineInAssistedModeCommand>().First();
            CashDepositCommand = attendantCommands.OfType<CashDepositCommand>().First();
            CashWithdrawalCommand = attendantCommands.OfType<CashWithdrawalCommand>().First();
            CloseLineCommand = attendantCommands.OfType<CloseLineCommand>().First();
            BlockScoCommand = attendantCommands.OfType<BlockScoCommand>().First();
            ShutdownCommand = attendantCommands.OfType<ShutdownApplicationCommand>().First();
            ShutdownWorkstationCommand = attendantCommands.OfType<ShutdownWorkstationCommand>().First();
            RebootWorkstationCommand = attendantCommands.OfType<RebootWorkstationCommand>().First();
            UserTrainingCommand = attendantCommands.OfType<UserTrainingCommand>().First();

            facadeSubscription = scoStateChange.Subscribe(change =>
            {
                // The register counts as open for every state except Locked and Closed; for
                // example a Locked state gives false and any other state gives true.
                CashRegisterOpen = change.StageProcessingRegistrator.ProcessingState.Type != ScoStateType.Locked &&
                                   change.StageProcessingRegistrator.ProcessingState.Type != ScoStateType.Closed;
                // The buttons' guards follow the lane's state, as the commands' CanExecute does.
                Refresh();
            });

            TaskCount = new TaskCount();
        }
        #endregion

        #region IAttendantPanelPluginViewModel implementation

        public int Priority { get { return 2; } }

        public string DisplayHeader { get { return "label.stand"; } }

        public bool IsHidden { get { return false; } }

        #endregion

        public AttendantPanelViewModel Host
        {
            get { return host; }
            set
            {
                host = value;

                // Nine commands get a hook that closes the host before they execute;
                // UserTrainingCommand is exposed without one.
                OpenLineCommand.NotifyBeforeExecute = () => host.TryClose();
                OpenLineInAssistedModeCommand.NotifyBeforeExecute = () => host.TryClose();
                CashDepositCommand.NotifyBeforeExecute = () => host.TryClose();
                CashWithdrawalCommand.NotifyBeforeExecute = () => host.TryClose();
                CloseLineCommand.NotifyBeforeExecute = () => host.TryClose();
                BlockScoCommand.NotifyBeforeExecute = () => host.TryClose();
                ShutdownCommand.NotifyBeforeExecute = () => host.TryClose();
                ShutdownWorkstationCommand.NotifyBeforeExecute = () => host.TryClose();
                RebootWorkstationCommand.NotifyBeforeExecute = () => host.TryClose();
            }
        }

        #region Properties

        public OpenLineCommand OpenLineCommand { get; set; }
        public OpenLineInAssistedModeCommand OpenLineInAssistedModeCommand { get; set; }
        public CashDepositCommand CashDepositCommand { get; set; }
        public CashWithdrawalCommand CashWithdrawalCommand { get; set; }
        public CloseLineCommand CloseLineCommand { get; set; }
        public BlockScoCommand BlockScoCommand { get; set; }
        public ShutdownApplicationCommand ShutdownCommand { get; set; }
        public ShutdownWorkstationCommand ShutdownWorkstationCommand { get; set; }
        public RebootWorkstationCommand RebootWorkstationCommand { get; set; }
        public UserTrainingCommand UserTrainingCommand { get; set; }

        public bool CashRegisterOpen
        {
            get
            {
                return cashRegisterOpen;
            }
            set
            {
                // Skipping unchanged values means repeated state events with the same open or
                // closed outcome raise no PropertyChanged for this property.
                if (value.Equals(cashRegisterOpen))
                {
                    return;
                }
                cashRegisterOpen = value;
                NotifyOfPropertyChange(() => CashRegisterOpen);
            }
        }

        /// <summary>
        /// Created once in the constructor; nothing in this class replaces it afterwards.
        /// </summary>
        public TaskCount TaskCount { get; set; }

        #endregion

        #region Actions

        public bool CanOpenLine { get { return OpenLineCommand.CanExecute(null); } }

        public void OpenLine()
        {
            OpenLineCommand.Execute(null);
        }

        public bool CanBlockSco { get { return BlockScoCommand.CanExecute(null); } }

        public void BlockSco()
        {
            BlockScoCommand.Execute(null);
        }

        public bool CanCashDeposit { get { return CashDepositCommand.CanExecute(null); } }

        public void CashDeposit()
        {
            CashDepositCommand.Execute(null);
        }

        public bool CanCashWithdrawal { get { return CashWithdrawalCommand.CanExecute(null); } }

        public void CashWithdrawal()
        {
            CashWithdrawalCommand.Execute(null);
        }

        public bool CanShutdown { get { return ShutdownCommand.CanExecute(null); } }

        public void Shutdown()
        {
            ShutdownCommand.Execute(null);
        }

        public bool CanShutdownWorkstation { get { return ShutdownWorkstationCommand.CanExecute(null); } }

        public void ShutdownWorkstation()
        {
            ShutdownWorkstationCommand.Execute(null);
        }

        public bool CanRebootWorkstation { get { return RebootWorkstationCommand.CanExecute(null); } }

        public void RebootWorkstation()
        {
            RebootWorkstationCommand.Execute(null);
        }

        public bool CanUserTraining { get { return UserTrainingCommand.CanExecute(null); } }

        public void UserTraining()
        {
            UserTrainingCommand.Execute(null);
        }

        public bool CanCloseLine { get { return CloseLineCommand.CanExecute(null); } }

        public void CloseLine()
        {
            // Unlike the parameterless actions, closing the line passes a Context built from a
            // Clone() of the host session's attendant information, so Host must be set before this
            // runs.
            CloseLineCommand.Execute(
                new CloseLineCommand.Context(
                    (AttendantInformation)Host.AttendantSession.AttendantInformation.Clone()));
        }

        public bool CanOpenLineInAssistedMode
        {
            get
            {
                return OpenLineInAssistedModeCommand.CanExecute(null);
            }
        }

        public void OpenLineInAssistedMode()
        {
            // Same context shape as CloseLine: the attendant information is taken from the host's
            // session at the moment of the call.
            OpenLineInAssistedModeCommand.Execute(
                new OpenLineInAssistedModeCommand.Context(
                    (AttendantInformation)Host.AttendantSession.AttendantInformation.Clone()));
        }

        public bool CanShowCashRegister
        {
            get
            {
                // True only when the register facade has no open receipt and the attendant holds
                // the service-menu access right for the local session origin; both are checked on
                // every read.
                return registerFacade.Receipt == null && attendantService.HasRightTo(
                           LocalAttendantSessionManager.OriginId,
                           AccessRightIds.ScoShowCashRegisterServiceMenu);
            }
        }

        public void ShowCashRegister()
        {
            // The guard is re-checked here, so a call while a receipt is open only shows the
            // customer-directed information dialog and returns.
            if (registerFacade.Receipt != null)
            {
                dialogService.ShowInformation(
               MessageText.Resource("ScoMessage.CanNotShowPosIfReceiptIsOpen"),
               Recipient.Customer);
                return;
            }

            Logger.Info("Attendant: POS Service Menu");


            // The rest runs on a background task and the method returns at once; callers get no
            // completion signal and no exception from it.
            Task.Run(() =>
            {
                // Invoke is synchronous, so the window is minimized before the service menu
                // starts; the null-conditional skips this when there is no dispatcher, and a null
                // MainWindow is left alone.
                Application.Current.Dispatcher?.Invoke(() =>
                {
                    if (Application.Current.MainWindow != null)
                    {
                        Application.Current.MainWindow.WindowState = WindowState.Minimized;
                    }
                });

                try
                {
                    // The status screen stays open for as long as RunSpecialOperation blocks, and
                    // is disposed when it returns or throws.
                    using (dialogService.OpenStatusScreen(MessageText.Resource("label.cannotContinueOnSCO"),
                                    CallAttendantButtonVisibility.Disabled, 
                                    true))
                    {
                        registerFacade.RunSpecialOperation("serviceMenu");
                    }
                }
                catch (Exception ex)
                {
                    // Failures are logged and not rethrown; the finally block still restores the
                    // window.
                    Logger.Error("Attendant: POS Service Menu failed", ex);
                }
                finally
                {
                    // Restores and focuses the main window on the UI thread whether or not the
                    // service menu succeeded.
                    Application.Current.Dispatcher?.Invoke(() =>
                    {
                        if (Application.Current.MainWindow != null)
                        {
                            Application.Current.MainWindow.WindowState = WindowState.Normal;
                            Application.Current.MainWindow.Focus();
                        }
                    });
                }
            });
        }

        #endregion

        #region Overrides

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);
            // Disposing only on close keeps the lane-state subscription alive across deactivations
            // that do not close the screen, so CashRegisterOpen stays current when it is shown
            // again.
            if (close)
            {
                facadeSubscription.Dispose();
            }
        }

        #endregion
    }
}
