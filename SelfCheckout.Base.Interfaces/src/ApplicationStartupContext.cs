/*
 * Holds the status notifier that startup items receive before and after the main window, so they
 * can report progress.
 */
namespace SelfCheckout.Base.Interfaces
{
    public class ApplicationStartupContext
    {
        public IApplicationStartupStatusNotifier StatusNotifier { get;}

        public ApplicationStartupContext(IApplicationStartupStatusNotifier statusNotifier)
        {
            this.StatusNotifier = statusNotifier;
        }
    }
}
