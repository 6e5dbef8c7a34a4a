/*
 * Hosts the application's screen conductor and exposes two flags for the shell view: whether the
 * workstation is closed or locked, and whether an attendant is verified. Both flags are fed by
 * subscriptions made in the constructor, one on the checkout state stream and one on the attendant
 * service, and their setters raise change notification only when the value differs.
 */
using System;
using System.Diagnostics.Contracts;
using System.Reactive.Linq;
using Caliburn.Micro;
using SelfCheckout.Engine.Interfaces.AttendantServices;
using SelfCheckout.Engine.Services.AttendantServices;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.ViewModels.Interfaces;

namespace SelfCheckout.Engine.ViewModels
{
    public class ShellViewModel : Screen, IShellViewModel
    {
        private bool _isClosedOrLocked;
        private bool _isAttendantLoggedIn;
        private readonly Conductor<IScreen>.Collection.OneActive _conductor;
        
        public ShellViewModel(Conductor<IScreen>.Collection.OneActive conductor, IScoStateService scoStateService, IAttendantService attendantService)
        {
            _conductor = conductor;
            // Makes the conductor activate, deactivate and close together with this shell, so its
            // active screen follows the shell's lifecycle.
            _conductor.ConductWith(this);
            scoStateService.AsObservable().Subscribe((stateChange) =>
            {
                // Locked workstation mode or a Shutdown or Closed state type sets the flag; any
                // other state clears it.
                IsClosedOrLocked = stateChange.StageProcessingRegistrator.ProcessingState.WorkstationMode == ScoStateWorkstationMode.Locked 
                || stateChange.StageProcessingRegistrator.ProcessingState.Type == ScoStateType.Shutdown
                || stateChange.StageProcessingRegistrator.ProcessingState.Type == ScoStateType.Closed;
            });
            
            // Each attendant notification triggers a fresh verification check for the local
            // origin; only changed results pass on, and they are delivered on the dispatcher so
            // the bound property changes on the UI thread.
            attendantService
                .Select(_ => attendantService.IsAttendantVerified(LocalAttendantSessionManager.OriginId))
                .DistinctUntilChanged()
                .ObserveOnDispatcher()
                .Subscribe((value) =>
                {
                    IsAttendantLoggedIn = value;
                });
            
        }
        public bool IsClosedOrLocked
        {
            get => this._isClosedOrLocked;
            private set
            {
                if (value == this._isClosedOrLocked)
                {
                    return;
                }
                this._isClosedOrLocked = value;
                this.NotifyOfPropertyChange(nameof(IsClosedOrLocked));
            }
        }

        public bool IsAttendantLoggedIn
        {
            get => this._isAttendantLoggedIn;
            private set
            {
                if (value == this._isAttendantLoggedIn)
                {
                    return;
                }
                this._isAttendantLoggedIn = value;
                this.NotifyOfPropertyChange(nameof(IsAttendantLoggedIn));
            }
        }

        public Conductor<IScreen>.Collection.OneActive Conductor => this._conductor;
    }
}
