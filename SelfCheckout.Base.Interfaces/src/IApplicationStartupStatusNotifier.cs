/*
 * Receives startup messages, both progress and errors, one per Put call.
 */
namespace SelfCheckout.Base.Interfaces
{
    public interface IApplicationStartupStatusNotifier
    {
        void Put(ApplicationStartupMessage applicationStartupMessage);
    }
}
