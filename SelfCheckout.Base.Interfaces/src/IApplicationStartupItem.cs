/*
 * A startup step with one hook before the main window and one after it.
 */
namespace SelfCheckout.Base.Interfaces
{
    public interface IApplicationStartupItem
    {
        void BeforeMainWindow(ApplicationStartupContext context);

        void AfterMainWindow(ApplicationStartupContext context);
    }
}
