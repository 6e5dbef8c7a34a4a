/*
 * Base of the attendant panel's commands: a WPF command with a display name, an enabled flag and
 * the access right it needs (CanExecute asks whether the attendant logged in on the lane has it;
 * a command with no right is allowed). Execute gets a Context naming
 * the attendant; NotifyBeforeExecute lets the panel close itself first.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using Core.Types;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.Engine.Interfaces.AttendantServices;
using SelfCheckout.Engine.Services.AttendantServices;

namespace SelfCheckout.Engine.ViewModels.AttendantCommands
{
    public abstract class AttendantCommand : ICommand, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field, so the DisplayName setter can raise notifications.
        /// </summary>
        private string displayName;

        protected ITaskExecutor TaskExecutor { get; }

        protected IAttendantService AttendantService { get; }

        public string AccessRight { get; }

        /// <summary>
        /// The public Execute runs this before the subclass's work; null is skipped.
        /// </summary>
        public System.Action NotifyBeforeExecute { get; set; }

        public string DisplayName
        {
            get => displayName;
            set
            {
                displayName = value;
                OnPropertyChanged(nameof(DisplayName));
            }
        }

        /// <summary>
        /// Independent of CanExecute and of the access right. Subclasses that track lane state
        /// override it to return CanExecute(null).
        /// </summary>
        public virtual bool IsEnabled => true;

        public event EventHandler CanExecuteChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Chains to the three-argument constructor, then writes the field directly, so no change
        /// notification fires during construction.
        /// </summary>
        protected AttendantCommand(ITaskExecutor taskExecutor, IAttendantService attendantService, string displayName, string accessRight)
            : this(taskExecutor, attendantService, accessRight)
        {
            this.displayName = displayName;
        }

        protected AttendantCommand(ITaskExecutor taskExecutor, IAttendantService attendantService, string accessRight)
        {
            TaskExecutor = taskExecutor;
            AttendantService = attendantService;
            AccessRight = accessRight;
        }

        public virtual bool CanExecute(object parameter)
        {
            // The || short-circuits, so with a null right the attendant service is never called.
            return AccessRight == null || AttendantService.HasRightTo(LocalAttendantSessionManager.OriginId, AccessRight);
        }

        public void Execute(object parameter)
        {
            NotifyBeforeExecute?.Invoke();
            // Subclasses always receive an empty infos array, never null. The parameter passes
            // through uncast, so subclasses that cast it to their Context rely on the caller
            // supplying one.
            Execute(parameter, new object[0]);
        }

        protected abstract void Execute(object parameter, object[] infos);

        /// <summary>
        /// Fires CanExecuteChanged for every property change, so even a DisplayName change makes
        /// WPF query CanExecute again.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Base for the per-command parameter types that subclasses cast from Execute's parameter.
        /// The constructor stores the attendant information as given.
        /// </summary>
        public class ExecutionContext
        {
            public ExecutionContext([NotNull] AttendantInformation attendantInformation)
            {
                AttendantInformation = attendantInformation;
            }

            public AttendantInformation AttendantInformation { get; }
        }
    }

    /// <summary>
    /// String ids passed to the attendant service's HasRightTo. Each value equals its constant's
    /// name.
    /// </summary>
    public static class AccessRightIds
    {
        public const string VoidTransactionScoRight = "VoidTransactionScoRight";
        public const string VoidEntryScoRight = "VoidEntryScoRight";
        public const string VerifyAgeScoRight = "VerifyAgeScoRight";
        public const string ScoConfirmUnknownPluRight = "ScoConfirmUnknownPluRight";
        public const string ScoShowCashRegisterServiceMenu = "ScoShowCashRegisterServiceMenu";
    }
}
