/*
 * The kiosk's main window: hosts the shell, which it activates and deactivates with itself, and counts the tasks that keep it busy (an article
 * being added, a POS message being answered).
 */
using Caliburn.Micro;
using SelfCheckout.Engine.ViewModels.Interfaces;

namespace SelfCheckout.Engine.ViewModels
{
    public class MainViewModel : Screen
    {
        public MainViewModel(IShellViewModel shell)
        {
            Shell = shell;
            Shell.ConductWith(this);
        }

        public IShellViewModel Shell { get; }

        public TaskCount TaskCount { get; } = new TaskCount();
    }
}
