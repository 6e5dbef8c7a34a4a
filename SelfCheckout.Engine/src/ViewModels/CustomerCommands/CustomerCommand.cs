/*
 * Base of the customer's buttons on the receipt screen (the layout names them by Id): a command with
 * a display-name key and an image key, re-asked whether it can run on every state change (on the UI
 * thread, where the buttons bound to it listen).
 */
using System;
using System.Windows.Input;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.Views;

namespace SelfCheckout.Engine.ViewModels.CustomerCommands
{
    public abstract class CustomerCommand : ICommand
    {
        protected IScoStateService ScoStateService { get; }

        public string Id { get; }

        public string DisplayName { get; }

        public string Image { get; }

        public event EventHandler CanExecuteChanged;

        protected CustomerCommand(IScoStateService scoStateService, string id, string displayName, string image)
        {
            ScoStateService = scoStateService;
            Id = id;
            DisplayName = displayName;
            Image = image;
            scoStateService.AsObservable().Subscribe(change => RaiseCanExecuteChanged());
        }

        public virtual bool CanExecute(object parameter)
        {
            return true;
        }

        public abstract void Execute(object parameter);

        protected void RaiseCanExecuteChanged()
        {
            DispatcherExecute.EnsureOnDispatcher(() => CanExecuteChanged?.Invoke(this, EventArgs.Empty));
        }
    }
}
