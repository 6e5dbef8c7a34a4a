/*
 * Attendant toggle for the lane lock; the state service's current workstation mode decides the
 * direction. Locking moves to locked mode and navigates to a new locked screen from the factory,
 * keeping it in a field. Unlocking moves to unlocked mode and closes that kept screen. If the
 * field is null, unlocking changes only the mode.
 */
using System;
using log4net;
using Core.Types;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.CashRegister;
using SelfCheckout.CashRegister.Requests;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.AttendantServices;
using SelfCheckout.Engine.Services.Interfaces;

namespace SelfCheckout.Engine.ViewModels.AttendantCommands
{
    // Blocks the lane for the attendant (locked mode, locked screen); run again by the attendant
    // who blocked it, it unblocks the lane.
    public class BlockScoCommand : AttendantCommand
    {
        private readonly ILog logger = LogManager.GetLogger(typeof(BlockScoCommand));
        private readonly IScoStateService scoStateService;
        private readonly INavigationService navigationService;
        private readonly Func<ScoLockedViewModel> scoLockedViewModelFactory;
        private ScoLockedViewModel lockedScreen;

        public BlockScoCommand(ITaskExecutor taskExecutor, IAttendantService attendantService, IScoStateService scoStateService,
            INavigationService navigationService, Func<ScoLockedViewModel> scoLockedViewModelFactory)
            : base(taskExecutor, attendantService, "button.blockSco", null)
        {
            this.scoStateService = scoStateService;
            this.navigationService = navigationService;
            this.scoLockedViewModelFactory = scoLockedViewModelFactory;
        }

        protected override void Execute(object parameter, object[] infos)
        {
            // Branches on the state service's mode, not on lockedScreen, so the mode decides the
            // direction.
            if (scoStateService.CurrentState.WorkstationMode == ScoStateWorkstationMode.Locked)
            {
                logger.Info("Attendant: Unblock SCO");
                scoStateService.MoveToUnlockedMode();
                lockedScreen?.TryClose();
                // Cleared so the next lock builds a new screen instead of reusing a closed one.
                lockedScreen = null;
                return;
            }

            logger.Info("Attendant: Block SCO");
            scoStateService.MoveToLockedMode();
            // The factory creates a new instance for each lock.
            lockedScreen = scoLockedViewModelFactory();
            navigationService.NavigateTo(lockedScreen);
        }
    }
}
